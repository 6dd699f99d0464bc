/*
 * Builds the signed envelopes sent to the backend and posts them. Each envelope gets a fresh
 * header carrying a random salt, an issue time taken from the adjusted clock, the app version and
 * the device id, and SecurityChecksum hashes that header. A second checksum then covers the whole
 * envelope. The Bella variant also carries a user id and mixes that user's secret into its
 * checksum. Every call builds a new header, so no two envelopes share a salt.
 */
using System;
using System.Threading.Tasks;

using Newtonsoft.Json;

using PELVARA.Api.DTO;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO.Bella;
using PELVARA.App.Portable.Extensions;
using PELVARA.Bob.DTO;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;

namespace PELVARA.App.Portable.Operations
{
    public class BaseOperations
    {
        internal static async Task<BellaRequest<T>> CreateBellaRequestForUserAsync<T>(BellaUser bellaUser, T payload)
        {
            // Unpacks the user into its integer id and secret, so both overloads produce identical
            // envelopes.
            return await CreateBellaRequestForUserAsync<T>(bellaUser.UserIdInt, bellaUser.Secret, payload);
        }

        internal static async Task<BellaRequest<T>> CreateBellaRequestForUserAsync<T>(int userId, string secret, T payload)
        {
            // The header is built before the request because the device id lookup is asynchronous
            // and the checksum needs the finished header.
            var headerv1 = await CreateSignableHeaderV1Async();
            var bellaRequest = new BellaRequest<T>()
            {
                UserId = userId,
                Payload = payload,
                Header = headerv1
            };

            // Assigned last, once UserId, Payload and Header are all set, so the checksum is
            // computed over the filled-in request and the secret.
            bellaRequest.PayloadChecksum = SecurityChecksum.ComputeBellaChecksum(headerv1, secret, bellaRequest);

            return bellaRequest;
        }

        internal static async Task<SignedRequest<T>> CreateSignedRequestAsync<T>(T payload)
        {
            var headerv1 = await CreateSignableHeaderV1Async();
            var signedRequest = new SignedRequest<T>()
            {
                Payload = payload,
                Header = headerv1,
            };

            // As with the Bella request, the checksum is taken only after Payload and Header are
            // in place.
            signedRequest.Checksum = SecurityChecksum.ComputeChecksum(headerv1, signedRequest);

            return signedRequest;
        }

        /// <summary>
        /// Posts a signed request; when it cannot reach the backend (ServiceCallFailedException),
        /// the HTTP client is rebuilt and the payload is signed anew (new salt, issue time from the
        /// corrected clock) and posted once more after FallbackDelay. An answer from the backend,
        /// error or not, is never retried.
        /// </summary>
        internal static async Task<TResponse> PostSignedRequestWithFallback<TResponse, TRequest>(string uri, TRequest payload)
        {
            try
            {
                return await Rest.PostAsync<TResponse>(uri, await CreateSignedRequestAsync(payload)).ConfigureAwait(false);
            }
            catch (ServiceCallFailedException)
            {
                Rest.MarkHttpClientToReset = true;
                await Task.Delay(FallbackDelay).ConfigureAwait(false);
                return await Rest.PostAsync<TResponse>(uri, await CreateSignedRequestAsync(payload)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The wait before the fallback attempt of PostSignedRequestWithFallback.
        /// </summary>
        private static readonly TimeSpan FallbackDelay = TimeSpan.FromSeconds(1);

        private static async Task<SignableHeaderV1> CreateSignableHeaderV1Async()
        {
            SignableHeaderV1 headerV1 = new SignableHeaderV1()
            {
                Salt = Guid.NewGuid(),
                IssuedAt = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.ToUnixTimestamp(),
                AppVersion = SignableHeaderV1.AppVersionFromString(DeviceMetaDataService.Instance.AppVersion),
                DeviceId = await DeviceMetaDataService.Instance.GetDeviceIDAsync(),
            };

            // Hashed only after all four fields are set. Changing any of them afterwards would
            // leave Hash stale.
            headerV1.Hash = SecurityChecksum.ComputeHeaderChecksum(headerV1);

            return headerV1;
        }
    }
}
