/*
 * Six single-bit pay method flags combined with bitwise OR, e.g. AppCreditCard_bit | Voucher_bit =
 * 1 | 32 = 33.
 */
using System;

namespace PELVARA.Bob.DTO.Product
{
    [Flags]
    public enum PaymethodFlags
    {
        AppCreditCard_bit = 1 << 0,
        AppTravelFund_bit = 1  << 1,
        OnboardCreditCard_bit = 1  << 2,
        OnboardTravelFund_bit = 1  << 3,
        Cosmic_bit = 1  << 4,
        Voucher_bit = 1  << 5,
    }
}
