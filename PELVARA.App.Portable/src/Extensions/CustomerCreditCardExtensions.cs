using System;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using CustomerCreditCard = PELVARA.App.Portable.Business.Entities.CustomerCreditCard;

namespace PELVARA.App.Portable.Extensions
{
    /// <summary>
    /// Extensions for credit cards, provide some basic information about the card for display
    /// purpose.
    /// </summary>
    public static class CustomerCreditCardExtensions
    {
        /// <summary>
        /// Return a tuple for card information. <br />
        /// First element contain combination of issuer, masked pan and expiry.<br />
        /// Second element is a Boolean that is true when the masked pan is missing,
        /// meaning the user needs to complete the information.
        /// </summary>
        /// <param name="cc"></param>
        /// <returns></returns>
        public static (string, bool) GetCreditCardInfo(this CustomerCreditCard cc)
        {
            var exp = $"({cc.Expiry})";
            // Shown in place of a missing masked pan so the text keeps its layout.
            var mp = "****************";
            var isComplete = false;
            // isComplete is true when the masked pan is missing, not when the card is complete;
            // callers read it that way.
            if (String.IsNullOrEmpty(cc.MaskedPan))
                isComplete = true;
            else
                mp = cc.MaskedPan!;
            var arr = new[] { cc.Issuer, mp, exp };
            return (String.Join(" ", arr), isComplete);
        }
    }
}
