/*
 * Single-bit traveller flags; bit positions match TravellerCategory values 0 to 3.
 */
using System;

namespace PELVARA.Bob.DTO.Product
{
    [Flags]
    public enum TravellerCategoryFlags
    {
        Adult_bit = 1 << 0,
        Youth_bit = 1 << 1,
        Senior_bit = 1 << 2,
        Student_bit = 1 << 3
    }
}
