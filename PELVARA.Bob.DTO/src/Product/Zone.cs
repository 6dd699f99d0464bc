/*
 * Zone codes: ordinary zones numbered 0 to 5, the others placed far higher.
 */
namespace PELVARA.Bob.DTO.Product
{
    public enum Zone
    {
        ULSTAR = 0,
        UL1 = 1,
        UL2 = 2,
        UL3 = 3,
        UL4 = 4,
        UL5 = 5,

        /* Special Zones */
        SL = 201,
        XT1 = 401,
        XT6 = 406,
        ARN = 501,
    }
    
}
