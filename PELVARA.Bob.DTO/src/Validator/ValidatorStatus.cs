/*
 * Validator states; Ready is 0 and so the default value.
 */
namespace PELVARA.Bob.DTO.Validator
{
    public enum ValidatorStatus
    {
        Ready = 0,
        Active = 1,
        NotInTraffic = 2,
        Inactive = 3,
        Offline = 4
    }
}
