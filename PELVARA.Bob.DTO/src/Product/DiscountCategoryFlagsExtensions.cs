/*
 * Turns a DiscountCategoryFlags bit set into the matching DiscountCategory values, so callers can
 * enumerate the categories that a single combined flag value holds.
 */
using System.Collections.Generic;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Product
{
    public static class DiscountCategoryFlagsExtensions
    {
        public static IEnumerable<DiscountCategory> ToDiscountCategories(this DiscountCategoryFlags df)
        {
            var categories = new List<DiscountCategory>();
            // Each flag is tested on its own and added in the fixed order Bas, SL, XT1, XT6. Bits
            // outside these four are ignored, and a value with none of them set yields an empty
            // list.
            if ((df & DiscountCategoryFlags.Base_bit) == DiscountCategoryFlags.Base_bit)
            {
                categories.Add(DiscountCategory.Bas);
            }
            if ((df & DiscountCategoryFlags.SL_bit) == DiscountCategoryFlags.SL_bit)
            {
                categories.Add(DiscountCategory.SL);
            }
            if ((df & DiscountCategoryFlags.XT1_bit) == DiscountCategoryFlags.XT1_bit)
            {
                categories.Add(DiscountCategory.XT1);
            }
            if ((df & DiscountCategoryFlags.XT6_bit) == DiscountCategoryFlags.XT6_bit)
            {
                categories.Add(DiscountCategory.XT6);
            }
            return categories;
        }
    }
}
