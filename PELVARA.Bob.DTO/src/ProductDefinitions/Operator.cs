/*
 * Obsolete operator list numbered 0 to 3.
 */
using System;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    [Obsolete]
    public enum Operator
    {
        PELVARA = 0,
        SL = 1,
        Arlanda = 2,
        XT = 3
    }
}
