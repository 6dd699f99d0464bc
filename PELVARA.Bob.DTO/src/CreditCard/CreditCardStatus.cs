namespace PELVARA.Bob.DTO.CreditCard
{
    public enum CreditCardStatus
    {
        /// <summary>
        /// Ok is zero, so a default value reads as success.
        /// </summary>
        Ok = 0,
        InvalidUser = 1,
        InvalidTransactionCode = 2,
        PspError = 3, // Transaction at Nets failed for some reason
        NotRegistered = 4,
        Unknown = 5
    }

}
