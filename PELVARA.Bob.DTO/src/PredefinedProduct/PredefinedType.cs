/*
 * Predefined product kinds; Unknown is 0, so an unset value reads as Unknown.
 */
namespace PELVARA.Bob.DTO.PredefinedProduct
{
    public enum PredefinedType
    {
        Unknown = 0,
        Popular = 1,
        Special = 2,
        Favorite = 3,
        Subscription = 4,
        FavoriteTicket = 5
    }
}
