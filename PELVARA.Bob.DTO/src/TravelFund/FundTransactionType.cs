/*
 * Fund transaction kinds; values run 0 to 7, then ManualCredit jumps to 10.
 */
namespace PELVARA.Bob.DTO.TravelFund
{
    public enum FundTransactionType
    {
        Gratuity = 0,
        Nets = 1,
        BobPurchase = 2,
        NetsCredit = 3,
        LeeroyMigration = 4,
        FundCredit = 5,
        Swish = 6,
        SwishCredit = 7,
        ManualCredit = 10
    }
}
