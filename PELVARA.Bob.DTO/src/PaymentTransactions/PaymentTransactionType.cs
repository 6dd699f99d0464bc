/*
 * Payment transaction kinds: purchases and fund fillings, their credits, and a fee.
 */
namespace PELVARA.Bob.DTO.PaymentTransactions
{
    public enum PaymentTransactionType
    {
        TicketPurchase = 0,
        FundFilling = 1,
        ServiceFee = 2,
        TicketPurchaseCredit = 3,
        FundFillingCredit = 4
    }
}
