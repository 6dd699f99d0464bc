/*
 * Marks a type as carrying a settable integer fund transaction id.
 */
namespace PELVARA.Bob.DTO.ActivityLogging
{
    public interface IWithFundTransactionId
    {
        int FundTransactionId { get; set; }
    }
}
