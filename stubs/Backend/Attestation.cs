// Backend stand-in: device attestation: challenges, integrity tokens checked against them, device certificates signed by a CA made at start.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PELVARA.Api.DTO.Error;
using PELVARA.Api.DTO.Security;

namespace PELVARA.Backend;

/// <summary>
/// The paths of PELVARA.App.Portable's AttestationsOperations. An integrity token is taken when it carries a nonce this
/// server handed to the same bearer and that is not used yet (the stand-in for asking Google for the
/// token's verdict); the device's certificate request is then signed with a CA key made at start.
/// </summary>
public static class Attestation
{
    private static readonly ECDsa CaKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    private static readonly X509Certificate2 Ca = MakeCa();

    private static X509Certificate2 MakeCa()
    {
        var request = new CertificateRequest("CN=PELVARA stand-in device CA", CaKey, HashAlgorithmName.SHA256);
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
    }

    public static void Map(WebApplication app, State s)
    {
        app.Post<ChallengeRequest>("/api/v1/attestation/challenge", Auth.Signed, c => Challenge(s, c.Payload.Bearer));
        app.Post<ChallengeRequest>("/api/v1/attestation/certificate/challenge", Auth.Signed, c => Challenge(s, c.Payload.Bearer));
        app.Post<UpgradeRequest>("/api/v1/attestation/certificate", Auth.Signed, c =>
        {
            CheckToken(s, c.Payload.BearerToken, c.Payload.Token);
            CertificateRequest request;
            try
            {
                request = CertificateRequest.LoadSigningRequest(Convert.FromBase64String(c.Payload.Csr ?? ""), HashAlgorithmName.SHA256);
            }
            catch (Exception e) when (e is FormatException or CryptographicException)
            {
                throw Api.Error(BackendErrorCode.ClientCertificateValidationFailed, "The certificate request does not parse.");
            }
            var spki = request.PublicKey.ExportSubjectPublicKeyInfo();
            s.DeviceKeys[Convert.ToHexString(SHA256.HashData(spki))] = (c.Payload.BearerToken, request);
            return new AttestResponse(Sign(s, request));
        });
        app.Post<RefreshRequestV2>("/api/v1/attestation/certificate/refresh", Auth.Signed, c =>
        {
            CheckToken(s, c.Payload.Bearer, c.Payload.Token);
            if (!s.DeviceKeys.TryGetValue(c.Payload.KeyIdentifier ?? "", out var key))
                throw Api.Error(BackendErrorCode.CertificateNotFound, "No certificate for that key.", 404);
            if (key.Bearer != c.Payload.Bearer)
                throw Api.Error(BackendErrorCode.CertificateClaimedByAnotherUser, "The key belongs to another bearer.", 403);
            return new RefreshResponse(Sign(s, key.Request));
        });
        app.Post<DeviceErrorRequest>("/api/v1/attestation/error", Auth.Signed, c =>
        {
            var bearer = s.BearerFor(c.Payload.Bearer ?? "");
            bearer.AttestationErrors++;
            Console.WriteLine($"Attestation error {bearer.AttestationErrors} of bearer {bearer.Token}: {c.Payload.Message}");
            return null;
        });
    }

    private static ChallengeResponse Challenge(State s, string? bearer)
    {
        var nonce = Guid.NewGuid();
        s.BearerFor(bearer ?? "").Nonces.Add(nonce);
        return new ChallengeResponse { Nonce = nonce, Pressure = Pressure.LOW };
    }

    private static void CheckToken(State s, string? bearer, string? token)
    {
        var nonces = s.Bearers.GetValueOrDefault(bearer ?? "")?.Nonces;
        var nonce = nonces?.FirstOrDefault(n => token?.Contains(n.ToString()) == true);
        if (nonce == null || !nonces!.Remove(nonce.Value))
            throw Api.Error(BackendErrorCode.RegistrationStoppedByAttestation, "The integrity token does not answer a challenge of this bearer.", 403);
    }

    /// <summary>A certificate (PEM) for the requested key, valid for a year.</summary>
    private static string Sign(State s, CertificateRequest request)
    {
        using var cert = request.Create(Ca, DateTimeOffset.UtcNow.AddMinutes(-5), DateTimeOffset.UtcNow.AddYears(1), BitConverter.GetBytes(s.NextId()));
        return cert.ExportCertificatePem();
    }
}
