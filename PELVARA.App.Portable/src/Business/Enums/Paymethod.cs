namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// How a purchase is paid. None to Cosmic keep the values of the API's Paymethod, since the
    /// two are cast into each other; the names after them are the app's own.
    /// </summary>
    public enum Paymethod
    {
        None = 0,
        Onboard = 1,
        TravelFund = 2,
        Nets = 3,
        Swish = 4,
        Voucher = 5,
        Test = 6,
        Cosmic = 7,

        /// <summary>
        /// The card payment as the payment method list names it: the same value as <see cref="Nets"/>.
        /// </summary>
        CreditCard = Nets,

        /// <summary>
        /// Paid in the app from the travel fund, as the payment method list names it: the same value as <see cref="TravelFund"/>.
        /// </summary>
        InApp = TravelFund,

        /// <summary>
        /// No known method (the list's "choose a payment method"): the same value as <see cref="None"/>.
        /// </summary>
        Unknown = None,

        /// <summary>
        /// No method chosen yet: the same value as <see cref="None"/>.
        /// </summary>
        NoneSelected = None,

        /// <summary>
        /// Swish paid from the mobile: the same value as <see cref="Swish"/>.
        /// </summary>
        mobile_Swish = Swish,

        /// <summary>
        /// Card payment through Nets: the same value as <see cref="Nets"/>.
        /// </summary>
        payment_NewNets = Nets,
    }
}
