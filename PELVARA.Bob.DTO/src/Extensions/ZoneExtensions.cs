/*
 * Converts Zone values to display text, full names, short codes, local numbers and an operator.
 * The four text and number methods each use an explicit switch and throw InvalidOperationException
 * for zones they do not list, and each covers a different set: ULSTAR only in ToPrettyString,
 * local numbers only for UL1 to UL5. Operator instead works from numeric ranges and never throws.
 */
using System;
using PELVARA.Bob.DTO.Product;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Extensions
{
    public static class ZoneExtensions
    {
        public static string ToPrettyString(this Zone zone)
        {
            switch (zone)
            {
                // Only this method handles ULSTAR, returning a star; ToFullName and ToShortCode
                // throw for it.
                case Zone.UL1: return "UL1";
                case Zone.UL2: return "UL2";
                case Zone.UL3: return "UL3";
                case Zone.UL4: return "UL4";
                case Zone.UL5: return "UL5";
                case Zone.ULSTAR: return "*";
                case Zone.SL: return "SL";
                case Zone.XT1: return "XT1";
                case Zone.XT6: return "XT6";
                case Zone.ARN: return "ARN";
                default: throw new InvalidOperationException($"No way to format Zone {zone}");
            }
        }

        /// <summary>
        /// Only PELVARA zones have a local number; SL, XT, ARN and ULSTAR throw.
        /// </summary>
        public static int ToLocalNumeric(this Zone zone)
        {
            // Example: UL3 returns 3, while XT1 throws even though ToShortCode gives it 1.
            switch (zone)
            {
                case Zone.UL1: return 1;
                case Zone.UL2: return 2;
                case Zone.UL3: return 3;
                case Zone.UL4: return 4;
                case Zone.UL5: return 5;
                default: throw new InvalidOperationException($"No way to get local numeric for Zone {zone}");
            }
        }

        public static string ToFullName(this Zone zone, string language)
        {
            // Lowercasing and then Contains("en") makes any language string with en anywhere pick
            // English: en-GB gives Zone 1, while sv-SE or se-SV gives Zon 1. A null language
            // throws NullReferenceException.
            var lang = language.ToLower();
            switch (zone)
            {
                case Zone.UL1: return lang.Contains("en") ? "Zone 1" : "Zon 1";
                case Zone.UL2: return lang.Contains("en") ? "Zone 2" : "Zon 2";
                case Zone.UL3: return lang.Contains("en") ? "Zone 3" : "Zon 3";
                case Zone.UL4: return lang.Contains("en") ? "Zone 4" : "Zon 4";
                case Zone.UL5: return lang.Contains("en") ? "Zone 5" : "Zon 5";
                // SL and ARN return the same text in both languages.
                case Zone.SL: return "SL";
                case Zone.XT1: return lang.Contains("en") ? "XT Gävle city" : "XT Gävle stad";
                case Zone.XT6: return lang.Contains("en") ? "XT County" : "XT Län";
                case Zone.ARN: return "Arlanda";
                default: throw new InvalidOperationException($"No way to format Zone {zone}");
            }
        }

        public static string ToShortCode(this Zone zone)
        {
            switch (zone)
            {
                case Zone.UL1: return "1";
                case Zone.UL2: return "2";
                case Zone.UL3: return "3";
                case Zone.UL4: return "4";
                case Zone.UL5: return "5";
                // Short codes are not unique: UL1 and XT1 both give 1, so pair the code with
                // Operator() when zones of different operators are mixed.
                case Zone.SL: return "ABC";
                case Zone.XT1: return "1";
                case Zone.XT6: return "LAN";
                case Zone.ARN: return "ARN";
                default: throw new InvalidOperationException($"No way to format Zone {zone}");
            }
        }

        /// <summary>
        /// Operator is chosen from the numeric enum value in ranges: below 200 is PELVARA, 200 to
        /// 399 SL, 400 to 499 XT, and anything from 500 up is Arlanda. New zone values must be
        /// placed in the right range.
        /// </summary>
        public static DTO.ProductDefinitions.Operator Operator(this Zone zone)
        {
            // Checks run from the lowest bound up, so each needs only an upper limit: 399 fails
            // the first test and passes the second, giving SL; 450 reaches the third, giving XT.
            // Negative values land in PELVARA. Reordering the tests would misroute zones.
            if ((int)zone < 200) return DTO.ProductDefinitions.Operator.PELVARA;
            if ((int)zone < 400) return DTO.ProductDefinitions.Operator.SL;
            if ((int)zone < 500) return DTO.ProductDefinitions.Operator.XT;
            return DTO.ProductDefinitions.Operator.Arlanda;
        }
    }
}
