/*
 * Reports whether a travel-fund transaction can be credited: true only for the Completed or
 * SwishPaymentReceived status, and false for every other status.
 */
using PELVARA.Bob.DTO.TravelFund;

namespace PELVARA.Bob.DTO.Extensions
{
    public static class FundTransactionStatusExtensions
    {
        public static bool IsCreditable(this FundTransactionStatus fundTransactionStatus)
            => fundTransactionStatus == FundTransactionStatus.Completed
            || fundTransactionStatus == FundTransactionStatus.SwishPaymentReceived;
    }
}
