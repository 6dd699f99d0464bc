/*
 * Contract for an attestation action: the bearer it affects, its pressure check, its challenge and
 * its analytics label.
 */
using PELVARA.Api.DTO.Security;

namespace PELVARA.App.Portable.Utilities
{
    public interface IAttestationAction<T>
    {
        Task<string?> GetAffectedBearerAsync();

        Task<bool> IsPressureValidAsync(Pressure pressure);

        Task<ChallengeResponse> GetChallengeAsync();

        AnalyticsConstants.AttestationAction GetAttestationEventAction();
    }
}
