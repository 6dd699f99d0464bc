/*
 * Turns a product category into text in two forms: ToPrettyString gives a human-readable label and
 * ToBobString a short lowercase code. Both switch over the same seven categories, so a new
 * category has to be added to both switches, or it will throw.
 */
using System;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    public static class ProductCategoryExtensions
    {
        /// <summary>
        /// Returns one fixed label per category, e.g. TwentyFourH gives 24-timmar; any other value
        /// throws InvalidOperationException.
        /// </summary>
        public static string ToPrettyString(this ProductCategory pc, string language = "sv-SE")
        {
            switch(pc)
            {
                case ProductCategory.Single:
                    return "Enkel";
                case ProductCategory.TwentyFourH:
                    return "24-timmar";
                case ProductCategory.ThirtyDays:
                    return "30-dagar";
                case ProductCategory.Hospital:
                    return "Sjukhus";
                case ProductCategory.Campaign: 
                    return "Kampanj";
                case ProductCategory.Summer:
                    return "Sommar";
                case ProductCategory.SevenDays:
                    return "7-dagar";
                default:
                    throw new InvalidOperationException($"No way to format Product Category {pc}");
            }
        }

        /// <summary>
        /// Codes use the category's duration where it has one, so ThirtyDays gives 30d and
        /// SevenDays gives 7d; unlisted values throw the same exception as ToPrettyString.
        /// </summary>
        public static string ToBobString(this ProductCategory pc)
        {
            switch (pc)
            {
                case ProductCategory.Single: return "single";
                case ProductCategory.TwentyFourH: return "24h";
                case ProductCategory.ThirtyDays: return "30d";
                case ProductCategory.Hospital: return "hospital";
                case ProductCategory.Campaign: return "campaign";
                case ProductCategory.Summer: return "summer";
                case ProductCategory.SevenDays: return "7d";
                default: throw new InvalidOperationException($"No way to format Product Category {pc}");
            }
        }
    }
}
