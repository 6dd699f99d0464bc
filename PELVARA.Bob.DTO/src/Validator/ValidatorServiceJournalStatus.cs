/*
 * Validator service journal states; AwaitingAction is 0 and so the default.
 */
namespace PELVARA.Bob.DTO.Validator
{
    public enum ValidatorServiceJournalStatus
    {
        AwaitingAction = 0,
        ServiceSydenor = 1,
        ServiceAccess = 2,
        ReadyToMount = 3,
        Operational = 4
    }
}
