/*
 * Formats a discount category as a short label for display.
 */
using System;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    public static class DiscountCategoryExtensions
    {
        /// <summary>
        /// Each known category returns its own name. With emptyIfBas true, Bas returns an empty
        /// string instead of "Bas", so it adds nothing when concatenated into a label. Any other
        /// value throws InvalidOperationException.
        /// </summary>
        public static string ToPrettyString(this DiscountCategory dc, bool emptyIfBas = false)
        {
            switch(dc)
            {
                case DiscountCategory.Bas:
                    return emptyIfBas ? "" : "Bas";
                case DiscountCategory.SL:
                    return "SL";
                case DiscountCategory.XT1:
                    return "XT1";
                case DiscountCategory.XT6:
                    return "XT6";
                default:
                    throw new InvalidOperationException($"No way to format discount category {dc}");                    
            }
        }
    }
}
