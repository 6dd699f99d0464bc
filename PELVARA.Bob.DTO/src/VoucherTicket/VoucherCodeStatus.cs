/*
 * Voucher code states; Inactive is 0 and so the default.
 */
namespace PELVARA.Bob.DTO.VoucherTicket
{
    public enum VoucherCodeStatus
    {
        Inactive = 0,
        Activated = 1,
        Revoked = 2
    }
}
