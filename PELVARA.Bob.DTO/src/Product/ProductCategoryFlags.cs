/*
 * Single-bit category flags; each bit position equals the matching ProductCategory value, e.g.
 * Hospital_bit = 1 << 3.
 */
using System;

namespace PELVARA.Bob.DTO.Product
{
    [Flags]
    public enum ProductCategoryFlags
    {
        Single_bit = 1 << 0,
        TwentyFourH_bit = 1 << 1,
        ThirtyDays_bit = 1 << 2,
        Hospital_bit = 1 << 3,
        Campaign_bit = 1 << 4,
        Summer_bit = 1 << 5,
        SevenDays_bit = 1 << 6
    }
}
