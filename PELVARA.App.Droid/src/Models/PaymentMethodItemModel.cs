/*
 * Wraps a payment method with the text and icon drawable used to show it as a selectable row. The
 * static mapper builds a fresh unselected model for any enum value, and Selected stays mutable so
 * list code can toggle it.
 */
using System;
using PELVARA.App.Portable.Business.Enums;

namespace PELVARA.App.Droid.Models
{
    public class PaymentMethodItemModel
    {
        public PaymentMethodItemModel(Paymethod paymethod, string label, int iconImageResource, bool selected = false)
        {
            Label = label;
            PaymentMethod = paymethod;
            IconImageResource = iconImageResource;
            Selected = selected;
        }

        public String Label { get; set; }
        public Paymethod PaymentMethod { get; set; }
        public int IconImageResource { get; set; }
        public bool Selected { get; set; }

        /// <summary>
        /// Each call returns a new instance with Selected false. For example, Paymethod.InApp gets
        /// the shared travel fund text and the travel fund icon. Unknown and any value not listed
        /// share the dropdown icon, but only unlisted values get the fixed English label "Unknown
        /// paymethod" instead of a localized string.
        /// </summary>
        public static PaymentMethodItemModel PaymethodToModel(Paymethod paymentMethod)
        {
            switch (paymentMethod)
            {
                case Paymethod.Swish:
                    return new PaymentMethodItemModel(paymentMethod, Portable.Strings.ChoosepaymentmethodmodalSwishButton, Resource.Drawable.choosing_paymethod_modal_swish_icon, false);
                case Paymethod.CreditCard:
                    return new PaymentMethodItemModel(paymentMethod, Portable.Strings.ChoosepaymentmethodmodalCreditcardButton, Droid.Resource.Drawable.choosing_paymethod_modal_card_icon, false);
                case Paymethod.InApp:
                    return new PaymentMethodItemModel(paymentMethod, Portable.Strings.SharedTravelfundText, Droid.Resource.Drawable.icon_paymethod_modal_travelfund, false);
                case Paymethod.Unknown:
                    return new PaymentMethodItemModel(paymentMethod, Portable.Strings.SharedChoosepaymethodButton, Resource.Drawable.choosing_paymethod_dropdown_icon, false);
                default:
                    return new PaymentMethodItemModel(paymentMethod, "Unknown paymethod", Resource.Drawable.choosing_paymethod_dropdown_icon, false);
            }
        }
    }
}
