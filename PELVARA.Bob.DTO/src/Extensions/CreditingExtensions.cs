using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Credit;
using PELVARA.Bob.DTO.TravelFund;

namespace PELVARA.Bob.DTO.Extensions
{
  /// <summary>
  /// Each check needs both the payment type and a non-empty id; for example a Swish purchase whose
  /// SwishId is "" is not treated as legacy.
  /// </summary>
  public static class CreditingExtensions
  {
    /// <summary>
    /// Returns if there is Swish data (payment requestId) for the ticket purchase.
    /// </summary>
    /// <param name="ticketPurchase">Ticket purchase.</param>
    /// <returns></returns>
    public static bool IsSwishLegacy(this TicketPurchaseForCrediting ticketPurchase) =>
      ticketPurchase.Paymethod == Paymethod.Swish && !string.IsNullOrEmpty(ticketPurchase.SwishId);

    /// <summary>
    /// Returns if there is Swish data (payment requestId) for the reload.
    /// </summary>
    /// <param name="fundTransaction">Fund transaction.</param>
    /// <returns></returns>
    public static bool IsSwishLegacy(this FundTransaction fundTransaction) =>
      fundTransaction.Type == FundTransactionType.Swish && !string.IsNullOrEmpty(fundTransaction.SwishId);

    /// <summary>
    /// Returns if there is Nets data (transactionId) for the ticket purchase.
    /// </summary>
    /// <param name="ticketPurchase">Ticket purchase.</param>
    /// <returns></returns>
    public static bool IsNetsLegacy(this TicketPurchaseForCrediting ticketPurchase) =>
      ticketPurchase.Paymethod == Paymethod.Nets && !string.IsNullOrEmpty(ticketPurchase.NetsTransactionId);

    /// <summary>
    /// Returns if there is Nets data (transactionId) for the reload.
    /// </summary>
    /// <param name="fundTransaction">Fund transaction.</param>
    /// <returns></returns>
    public static bool IsNetsLegacy(this FundTransaction fundTransaction) =>
      fundTransaction.Type == FundTransactionType.Nets && !string.IsNullOrEmpty(fundTransaction.NetsTransactionId);

    /// <summary>
    /// Only the status is checked, not the payment type; SwishPaymentReceived is counted among the
    /// failed states together with Unknown and Failed.
    /// </summary>
    public static bool SwishLegacyPaymentFailed(this FundTransaction fundTransaction) =>
      fundTransaction.Status == FundTransactionStatus.Unknown ||
      fundTransaction.Status == FundTransactionStatus.Failed ||
      fundTransaction.Status == FundTransactionStatus.SwishPaymentReceived;
  }
}
