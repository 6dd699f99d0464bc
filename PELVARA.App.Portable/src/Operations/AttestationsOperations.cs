using System.Threading.Tasks;
using PELVARA.Api.DTO.Security;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.App.Portable.Operations
{
    /// <summary>
    /// Device attestation calls: the challenge whose nonce an integrity token is bound to, the
    /// device certificate signed by the backend once the token is accepted, and the report of a
    /// failed attestation. Every request is signed and names the anonymous bearer.
    /// </summary>
    public class AttestationsOperations : BaseOperations
    {
        /// <summary>
        /// A challenge for an attestation whose result is the integrity token itself.
        /// </summary>
        public static Task<ChallengeResponse> GetChallenge(string bearerToken)
        {
            return PostChallengeAsync("api/v1/attestation/challenge", bearerToken);
        }

        /// <summary>
        /// A challenge for creating or refreshing the device certificate.
        /// </summary>
        public static Task<ChallengeResponse> GetCertificateVerificationChallenge(string bearerToken)
        {
            return PostChallengeAsync("api/v1/attestation/certificate/challenge", bearerToken);
        }

        /// <summary>
        /// Sends the integrity token with the device's certificate request; returns the
        /// certificate the backend signed.
        /// </summary>
        public static async Task<string> ValidateCertificateAttestation(string attestString, string bearerToken, string certificateRequest, string? keyIdentifier)
        {
            var payload = new UpgradeRequest
            {
                Csr = certificateRequest,
                Token = attestString,
                DeviceType = DeviceType.Android,
                BearerToken = bearerToken
            };
            var response = await PostSignedAsync<UpgradeRequest, AttestResponse>("api/v1/attestation/certificate", payload).ConfigureAwait(false);
            return response.Certificate;
        }

        /// <summary>
        /// Renews the certificate of the key with the given identifier; returns the new
        /// certificate.
        /// </summary>
        public static async Task<string> RefreshCertificateAsync(string attestString, string bearerToken, string keyIdentifier)
        {
            var payload = new RefreshRequestV2
            {
                Token = attestString,
                KeyIdentifier = keyIdentifier,
                Bearer = bearerToken
            };
            var response = await PostSignedAsync<RefreshRequestV2, RefreshResponse>("api/v1/attestation/certificate/refresh", payload).ConfigureAwait(false);
            return response.Certificate;
        }

        /// <summary>
        /// Counts a failed attestation for the bearer at the backend.
        /// </summary>
        public static async Task ReportAttestationErrorCounterAsync(string bearerToken, string message)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v1/attestation/error" }.ToString();
            var signedRequest = await CreateSignedRequestAsync(new DeviceErrorRequest { Bearer = bearerToken, Message = message });
            await Rest.PostAsync(uri, signedRequest).ConfigureAwait(false);
        }

        private static Task<ChallengeResponse> PostChallengeAsync(string path, string bearerToken)
        {
            return PostSignedAsync<ChallengeRequest, ChallengeResponse>(path, new ChallengeRequest { DeviceType = DeviceType.Android, Bearer = bearerToken });
        }

        private static async Task<TResponse> PostSignedAsync<TRequest, TResponse>(string path, TRequest payload)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = path }.ToString();
            var signedRequest = await CreateSignedRequestAsync(payload);
            return await Rest.PostAsync<TResponse>(uri, signedRequest).ConfigureAwait(false);
        }
    }
}
