/*
 * Attestation handler whose action simply returns the integrity token string, so the attestation
 * service's result is the raw token for the ticket-management event. It accepts challenges at LOW,
 * MEDIUM or HIGH pressure and fetches them with the anonymous bearer.
 */
using PELVARA.Api.DTO.Security;
using PELVARA.App.Portable.Business.Entities.Attestation;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Utilities;
using static PELVARA.App.Portable.Utilities.AnalyticsConstants;
using PELVARA.App.Portable.Business;

namespace PELVARA.App.Droid.Utilities.Attestation;

public class AttestationTokenResultHandler : AbstractAttestationAction, IAndroidAttestationActionHandler<string>
{
    public AnalyticsConstants.AttestationAction GetAttestationEventAction() => AnalyticsConstants.AttestationAction.doAttestationForTicketManagement;

    public override Pressure[] AllowedPressure => [Pressure.LOW, Pressure.MEDIUM, Pressure.HIGH];

    public async Task<string?> GetAffectedBearerAsync()
    {
        // Caches the anonymous bearer in the inherited field, so the challenge request and the
        // service's error report share one lookup.
        return _bearerToken ??= await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync();
    }

    public async Task<ChallengeResponse> GetChallengeAsync()
    {
        return await AttestationsOperations.GetChallenge(await GetAffectedBearerAsync()!);
    }

    public Task<string> DoActionWithAttestation(string attestString)
    {
        return Task.FromResult(attestString);
    }
}
