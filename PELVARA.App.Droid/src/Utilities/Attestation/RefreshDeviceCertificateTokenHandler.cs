/*
 * Attestation handler for renewing the device certificate. It requests the
 * certificate-verification challenge with the cached anonymous bearer and passes the integrity
 * token straight to the certificate service's refresh call, whose bool becomes the attestation
 * result.
 */
using PELVARA.Api.DTO.Security;
using PELVARA.App.Portable.Business.Entities.Attestation;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using static PELVARA.App.Portable.Utilities.AnalyticsConstants;
using PELVARA.App.Portable.Business;

namespace PELVARA.App.Droid.Utilities.Attestation;

internal class RefreshDeviceCertificateTokenHandler : AbstractRefreshDeviceCertificate, IAndroidAttestationActionHandler<bool>
{
    public AnalyticsConstants.AttestationAction GetAttestationEventAction() => AnalyticsConstants.AttestationAction.doRefreshCertificationVerification;

    public async Task<string?> GetAffectedBearerAsync()
    {
        // Caches the anonymous bearer in the inherited field on first use, so the challenge call
        // and any error report share it.
        return _bearerToken ??= await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync();
    }

    public async Task<ChallengeResponse> GetChallengeAsync()
    {
        return await AttestationsOperations.GetCertificateVerificationChallenge(await GetAffectedBearerAsync()!);
    }

    public async Task<bool> DoActionWithAttestation(string attestString)
    {
        return await CertificateService.Instance.RefreshDeviceCertificateAsync(attestString);
    }
}
