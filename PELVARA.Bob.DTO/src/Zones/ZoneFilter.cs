/*
 * Plain record of an id, an external id, filter text and an Action flag, with no serialization
 * attributes.
 */
namespace PELVARA.Bob.DTO.Zones
{
    public class ZoneFilter
    {
        public int Id { get; set; }
        public string ExternalId { get; set; }
        public string Filter { get; set; }
        public bool Action { get; set; }
    }
}
