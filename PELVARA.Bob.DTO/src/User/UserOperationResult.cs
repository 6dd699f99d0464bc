/*
 * User operation results: Error at 0, then code sent, verification outcomes and update outcomes.
 */
namespace PELVARA.Bob.DTO.User
{
    public enum UserOperationResult
    {
        Error = 0,

        CodeSent = 1,

        VerificationSuccess = 2,
        VerificationFailed = 3,
        VerificationMaxAttemptsSurpassed = 4,

        UpdateSuccess = 5,
        UpdateFailed = 6
    }
}
