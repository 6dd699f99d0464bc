namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// The payment flows that return to the app through a deep link; Name is the link's host, as
    /// in <c>valrilioapp://buyticket?reference=...</c>.
    /// </summary>
    public sealed class PaymentAction
    {
        public const string Scheme = "valrilioapp";

        public static readonly PaymentAction BuyTicket = new PaymentAction("buyticket");
        public static readonly PaymentAction FillTravelFund = new PaymentAction("filltravelfund");

        public string Name { get; }

        private PaymentAction(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The link the payment provider opens when the payment with this reference is done.
        /// </summary>
        public string GetReturnUrl(string reference)
        {
            return $"{Scheme}://{Name}?reference={System.Uri.EscapeDataString(reference ?? string.Empty)}";
        }
    }
}
