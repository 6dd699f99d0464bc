/*
 * Product categories 0 to 6; each value matches a ProductCategoryFlags bit position.
 */
namespace PELVARA.Bob.DTO.ProductDefinitions
{
    public enum ProductCategory
    {
        Single = 0,
        TwentyFourH = 1,
        ThirtyDays = 2,
        Hospital = 3,
        Campaign = 4,
        Summer = 5,
        SevenDays = 6
    }
}
