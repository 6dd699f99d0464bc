namespace PELVARA.Bob.DTO.CreditCard
{
    /// <summary>
    /// Values matching purchaseTypeId in props table
    /// </summary>
    public enum CreditCardType
    {
        /// <summary>
        /// Order from the Nets check-out page, with the highest payment security, but not useful for recurreing orders.
        /// Partner must be trusted by Nets.
        /// </summary>
        NetsEasyPayment = 1,
        /// <summary>
        /// Also called IDCrT, for merchants trusted by Nets (or not :)), with lower payment security than the above.
        /// </summary>
        NetsRecurringPayment = 2,
    }
}
