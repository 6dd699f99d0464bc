/*
 * Maps a payment method to localized labels in two variants: a category text and a button label.
 * The two variants use different strings for card and Swish payments.
 */
using PELVARA.App.Portable.Business.Enums;

namespace PELVARA.App.Portable.Extensions
{
	public static class PaymethodExtensions
    {
		/// <summary>
		/// None and any unlisted value fall to the default branch, which returns the "choose pay
		/// method" text.
		/// </summary>
		public static string ToPaymethodCategory(this Paymethod paymentMethod) {
			return paymentMethod switch {
				Paymethod.TravelFund =>
					Strings.SharedTravelfundText,
				Paymethod.Nets =>
					Strings.SharedCreditcardText,
				Paymethod.Swish => Strings.SharedSwishText,
				_ => Strings.SharedChoosepaymethodButton
			};
		}

		/// <summary>
		///     Translator for the device language.
		/// </summary>
		public static string ToPaymentLabel(this Paymethod paymentMethod)
        {
            switch (paymentMethod)
            {
                case Paymethod.TravelFund:
                    return  Strings.SharedTravelfundText;
                case Paymethod.Nets:
                    return Strings.ChoosepaymentmethodmodalCreditcardButton;
                case Paymethod.Swish:
                    return Strings.ChoosepaymentmethodmodalSwishButton;
                case Paymethod.None:
                    return Strings.SharedChoosepaymethodButton;
                // Unlisted values return a fixed English string instead of a localized one.
                default:
                    return "Unknown paymethod";
            }
        }
    }
}
