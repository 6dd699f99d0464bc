/*
 * Voucher batch payment states; NotCreated is 0 and so the default.
 */
namespace PELVARA.Bob.DTO.VoucherTicket
{
    public enum VoucherTicketBatchPaymentStatus
    {
        NotCreated = 0,
        Created = 1,
        Payed = 2
    }
}
