namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// What a registered card pays for: the travel fund and single purchases, or subscriptions.
    /// The values are those of the API's CreditCardType (NetsEasyPayment, NetsRecurringPayment).
    /// </summary>
    public enum CreditCardType
    {
        Travelcard = 1,
        Subscription = 2,
    }
}
