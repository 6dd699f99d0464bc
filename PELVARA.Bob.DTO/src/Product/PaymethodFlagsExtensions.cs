/*
 * Expands a PaymethodFlags bit set into a list of PaymethodCategory values. It checks six flags
 * one by one, so a single stored flags value can be read back as separate pay method categories.
 */
using System.Collections.Generic;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Product
{
    public static class PaymethodFlagsExtensions
    {
        public static IEnumerable<PaymethodCategory> ToPaymethodCategories(this PaymethodFlags pf)
        {
            var categories = new List<PaymethodCategory>();
    
            // The flag names do not match the category names: AppCreditCard_bit maps to PrepaidApp
            // and OnboardCreditCard_bit maps to Onboard. Example: a value with AppTravelFund_bit
            // and Voucher_bit set yields [TravelFundApp, Voucher]. If no bit matches, the result
            // is an empty list.
            if ((pf & PaymethodFlags.AppCreditCard_bit) == PaymethodFlags.AppCreditCard_bit)
            {
                categories.Add(PaymethodCategory.PrepaidApp);
            }
            if ((pf & PaymethodFlags.AppTravelFund_bit) == PaymethodFlags.AppTravelFund_bit)
            {
                categories.Add(PaymethodCategory.TravelFundApp);
            }
            if ((pf & PaymethodFlags.OnboardTravelFund_bit) == PaymethodFlags.OnboardTravelFund_bit)
            {
                categories.Add(PaymethodCategory.TravelFundCard);
            }
            if ((pf & PaymethodFlags.OnboardCreditCard_bit) == PaymethodFlags.OnboardCreditCard_bit)
            {
                categories.Add(PaymethodCategory.Onboard);
            }
            if ((pf & PaymethodFlags.Cosmic_bit) == PaymethodFlags.Cosmic_bit)
            {
                categories.Add(PaymethodCategory.Cosmic);
            }
            if ((pf & PaymethodFlags.Voucher_bit) == PaymethodFlags.Voucher_bit)
            {
                categories.Add(PaymethodCategory.Voucher);
            }
            return categories;

        }
    }
}
