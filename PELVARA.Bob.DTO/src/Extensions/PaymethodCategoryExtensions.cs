/*
 * Converts the PaymethodCategory enum to and from other forms: a PaymethodFlags bit, a display
 * string, and a three-letter code. ToPaymethodCategory and ToBobString are inverses for the six
 * categories they list, so "cos" parses to Cosmic and Cosmic writes back as "cos". ToFlag and
 * ToPaymethodCategory throw InvalidOperationException on unlisted input, while the two string
 * writers fall back to the enum name.
 */
using System;

namespace PELVARA.Bob.DTO.Extensions
{
    using Product;

    public static class PaymethodCategoryExtensions
    {
        /// <summary>
        /// Each listed category maps to exactly one flag bit, and any other enum value, including
        /// an undefined cast number, reaches the default and throws.
        /// </summary>
        public static PaymethodFlags ToFlag(this ProductDefinitions.PaymethodCategory payCat)
        {
            switch (payCat)
            {
                case ProductDefinitions.PaymethodCategory.TravelFundApp:
                    return PaymethodFlags.AppTravelFund_bit;

                case ProductDefinitions.PaymethodCategory.PrepaidApp:
                    return PaymethodFlags.AppCreditCard_bit;

                case ProductDefinitions.PaymethodCategory.Onboard:
                    return PaymethodFlags.OnboardCreditCard_bit;

                case ProductDefinitions.PaymethodCategory.TravelFundCard:
                    return PaymethodFlags.OnboardTravelFund_bit;

                case ProductDefinitions.PaymethodCategory.Cosmic:
                    return PaymethodFlags.Cosmic_bit;

                case ProductDefinitions.PaymethodCategory.Voucher:
                    return PaymethodFlags.Voucher_bit;

                default:
                    throw new InvalidOperationException("No flag to represent paycategory " + payCat);
            }
        }

        /// <summary>
        /// Cosmic has no display text here, so it falls through to the enum name, for example
        /// "Cosmic".
        /// </summary>
        public static string ToPrettyString(this ProductDefinitions.PaymethodCategory paymethodCategory)
        {
            switch (paymethodCategory)
            {
                case ProductDefinitions.PaymethodCategory.TravelFundApp:
                    return "Reskassa";

                case ProductDefinitions.PaymethodCategory.PrepaidApp:
                    return "Betalkort";

                case ProductDefinitions.PaymethodCategory.Onboard:
                    return "Ombord";

                case ProductDefinitions.PaymethodCategory.TravelFundCard:
                    return "Reskassekort";

                case ProductDefinitions.PaymethodCategory.Voucher:
                    return "Värdekod";
            }

            // Every category without a case ends here, so the method never throws and returns the
            // enum's own ToString text.
            return paymethodCategory.ToString();
        }

        public static ProductDefinitions.PaymethodCategory ToPaymethodCategory(this string str)
        {
            // Matching is exact and case-sensitive, so "ATF" or " atf" throws. A null string also
            // reaches the default and throws, with empty text between the brackets in the message.
            switch (str)
            {
                case "atf":
                    return ProductDefinitions.PaymethodCategory.TravelFundApp;

                case "app":
                    return ProductDefinitions.PaymethodCategory.PrepaidApp;

                case "occ":
                    return ProductDefinitions.PaymethodCategory.Onboard;

                case "otf":
                    return ProductDefinitions.PaymethodCategory.TravelFundCard;

                case "cos":
                    return ProductDefinitions.PaymethodCategory.Cosmic;

                case "vou":
                    return ProductDefinitions.PaymethodCategory.Voucher;

                default:
                    throw new InvalidOperationException("Unable to parse paymethod category string <" + str + ">");
            }
        }

        public static string ToBobString(this ProductDefinitions.PaymethodCategory paymethodCategory)
        {
            switch (paymethodCategory)
            {
                case ProductDefinitions.PaymethodCategory.TravelFundApp:
                    return "atf";

                case ProductDefinitions.PaymethodCategory.PrepaidApp:
                    return "app";

                case ProductDefinitions.PaymethodCategory.Onboard:
                    return "occ";

                case ProductDefinitions.PaymethodCategory.TravelFundCard:
                    return "otf";

                case ProductDefinitions.PaymethodCategory.Cosmic:
                    return "cos";

                case ProductDefinitions.PaymethodCategory.Voucher:
                    return "vou";
            }

            // Categories without a code fall back to the enum name. Passing that name to
            // ToPaymethodCategory would throw, because only the six codes are accepted there.
            return paymethodCategory.ToString();
        }
    }
}
