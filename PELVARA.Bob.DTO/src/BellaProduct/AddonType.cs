/*
 * Addon value kinds from 1 to 3, so the default is unnamed.
 */
namespace PELVARA.Bob.DTO.BellaProduct
{
    public enum AddonType
    {
        Boolean = 1,
        String = 2,
        Integer = 3
    }
}
