/*
 * Converts between ProductCategory, ProductCategoryFlags and short text codes.
 * ToProductCategoryFlags picks one flag for each listed category, and ToBobString turns one flag
 * into its code. Chained, the two give a code for each of the seven listed categories. For
 * example, ProductCategory.ThirtyDays becomes ThirtyDays_bit and then "30d".
 */
using System;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Product
{
    public static class ProductCategoryFlagsExtensions
    {
        public static string ToBobString(this ProductCategoryFlags flag)
        {
            // The switch matches the exact value and not single bits. A combined value such as
            // Single_bit | SevenDays_bit reaches the default branch and throws, even though each
            // flag alone has a code.
            switch (flag)
            {
                case ProductCategoryFlags.Single_bit:
                    return "single";
                case ProductCategoryFlags.TwentyFourH_bit:
                    return "24h";
                case ProductCategoryFlags.ThirtyDays_bit:
                    return "30d";
                case ProductCategoryFlags.Hospital_bit:
                    return "hospital";
                case ProductCategoryFlags.Campaign_bit:
                    return "campaign";
                case ProductCategoryFlags.Summer_bit:
                    return "summer";
                case ProductCategoryFlags.SevenDays_bit:
                    return "7d";
                default:
                    throw new NotImplementedException($"Undefined product category flag: {flag}");
            }
        }

        public static ProductCategoryFlags ToProductCategoryFlags(this ProductCategory productCategory)
        {
            // Any ProductCategory value not listed here throws NotImplementedException, so a newly
            // added category needs a case here and a matching case in ToBobString.
            switch (productCategory)
            {
                case ProductCategory.Hospital:
                    return ProductCategoryFlags.Hospital_bit;
                case ProductCategory.Single:
                    return ProductCategoryFlags.Single_bit;
                case ProductCategory.ThirtyDays:
                    return ProductCategoryFlags.ThirtyDays_bit;
                case ProductCategory.TwentyFourH:
                    return ProductCategoryFlags.TwentyFourH_bit;
                case ProductCategory.Campaign:
                    return ProductCategoryFlags.Campaign_bit;
                case ProductCategory.Summer:
                    return ProductCategoryFlags.Summer_bit;
                case ProductCategory.SevenDays:
                    return ProductCategoryFlags.SevenDays_bit;
                default:
                    throw new NotImplementedException($"Undefined product category flag: {productCategory}");
            }
        }
    }
}
