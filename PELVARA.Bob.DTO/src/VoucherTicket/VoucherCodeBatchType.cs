/*
 * Voucher code batch kinds; Regular is 0 and so the default.
 */
namespace PELVARA.Bob.DTO.VoucherTicket
{
    public enum VoucherCodeBatchType
    {
        Regular = 0,
        Multiuse = 1,
        SystemOnly = 2,
        Test = 3,
        Hospital = 4
    }
}
