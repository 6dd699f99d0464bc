/*
 * Attestation handler that creates a new device certificate. Once the token is obtained, it
 * creates the certificate, has the server validate it together with the token, and saves the
 * validated result.
 */
using PELVARA.Api.DTO.Security;
using PELVARA.App.Portable.Business.Entities.Attestation;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using static PELVARA.App.Portable.Utilities.AnalyticsConstants;
using PELVARA.App.Portable.Business;

namespace PELVARA.App.Droid.Utilities.Attestation;

public class CreateDeviceCertificateTokenHandler : AbstractAttestationAction, IAndroidAttestationActionHandler<bool>
{
    public AnalyticsConstants.AttestationAction GetAttestationEventAction() => AnalyticsConstants.AttestationAction.doCertificationVerification;

    public async Task<string?> GetAffectedBearerAsync()
    {
        // After the first lookup, the cached anonymous bearer is reused.
        return _bearerToken ??= await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync();
    }

    public async Task<ChallengeResponse> GetChallengeAsync()
    {
        return await AttestationsOperations.GetCertificateVerificationChallenge(await GetAffectedBearerAsync()!);
    }

    public async Task<bool> DoActionWithAttestation(string attestString)
    {
        var bearerToken = await GetAffectedBearerAsync();
        var fullKey = await CertificateService.Instance.CreateDeviceCertificateAsync();

        // PEM headers are stripped from the created certificate before upload and from the
        // server's response before saving. The returned bool comes from the save step.
        var simpleAttestation = await AttestationsOperations.ValidateCertificateAttestation(attestString, bearerToken!, CertificateHelper.StripPemHeaders(fullKey!), null);

        return await CertificateService.Instance.SaveCertificateWithValidationAsync(CertificateHelper.StripPemHeaders(simpleAttestation)!);
    }
}
