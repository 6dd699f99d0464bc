/*
 * Traveller category with a count; IsEqual is true only when both category id and count match.
 */
namespace PELVARA.App.Portable.Business.Entities
{
    public class FavoriteTicketSelectedTraveller
    {
        public int TravellerCategoryId { get; set; }
        public int NumberOfTravellers { get; set; }
        public bool IsEqual(FavoriteTicketSelectedTraveller f1) => (NumberOfTravellers == f1.NumberOfTravellers && TravellerCategoryId == f1.TravellerCategoryId);
    }
}
