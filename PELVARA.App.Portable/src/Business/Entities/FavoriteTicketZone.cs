/*
 * Links a favorite ticket to one zone by id and code.
 */
namespace PELVARA.App.Portable.Business.Entities
{
    public class FavoriteTicketZone
    {
        public int FavoriteTicketId { get; set; }
        public int ZoneId { get; set; }
        public string ZoneCode { get; set; }
    }
}
