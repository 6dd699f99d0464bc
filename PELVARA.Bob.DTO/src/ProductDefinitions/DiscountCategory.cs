/*
 * Discount categories with values 0, 1, 2 and then 6 for XT6.
 */
namespace PELVARA.Bob.DTO.ProductDefinitions
{
    public enum DiscountCategory
    {
        Bas = 0,
        SL = 1,
        XT1 = 2,
        XT6 = 6
    }
}
