/*
 * Single-bit discount flags; XT6_bit is 8, unlike DiscountCategory.XT6 at 6.
 */
using System;

namespace PELVARA.Bob.DTO.Product
{
    [Flags]
    public enum DiscountCategoryFlags
    {
        Base_bit = 1 << 0,
        SL_bit = 1 << 1,
        XT1_bit = 1 << 2,
        XT6_bit = 1 << 3
    }
}
