/*
 * Converts TravellerCategory values to one-letter codes and to Swedish singular or plural names;
 * both methods cover Adult, Youth, Senior and Student and throw InvalidOperationException for any
 * other value.
 */
using System;
using System.Resources;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Extensions
{
    public static class TravellerCategoryExtensions
    {
        public static string ToBobString(this TravellerCategory tc)
        {
            // The codes are not initials of the names, for example Senior gives b and Youth gives
            // h, so they must be looked up, not derived.
            return tc switch
            {
                TravellerCategory.Adult => "a",
                TravellerCategory.Youth => "h",
                TravellerCategory.Senior => "b",
                TravellerCategory.Student => "e",
                _ => throw new InvalidOperationException($"No way to format TravellerCategory {tc}"),
            };
        }

        public static string ToPrettyString(this TravellerCategory tc, bool plural = false, string language = "se-SV")
        {
            // plural picks the form: Youth with plural true gives ungdomar, with false ungdom.
            return tc switch
            {
                TravellerCategory.Adult => plural ? "vuxna" : "vuxen",
                TravellerCategory.Youth => plural ? "ungdomar" : "ungdom",
                TravellerCategory.Senior => plural ? "pensionärer" : "pensionär",
                TravellerCategory.Student => plural ? "studenter" : "student",
                _ => throw new InvalidOperationException($"No way to prettify TravellerCategory {tc}"),
            };
        }
    }
}
