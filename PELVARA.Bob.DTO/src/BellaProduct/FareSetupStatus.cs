/*
 * Fare setup states numbered 1 to 3, so the default is unnamed.
 */
namespace PELVARA.Bob.DTO.BellaProduct
{
    public enum FareSetupStatus
    {
        Draft = 1,
        Active = 2,
        Used = 3
    }
}
