namespace PELVARA.Bob.DTO.BellaProduct
{
    /// <summary>
    /// Specific value as found on coded tickets
    /// </summary>
    public enum Paymethod
    {
        /// <summary>
        /// Values are written onto coded tickets, so none may be renumbered.
        /// </summary>
        None = 0,
        Onboard = 1,
        TravelFund = 2,
        Nets = 3,
        Swish = 4,
        Voucher = 5,
        Test = 6,
        Cosmic = 7
    }

}
