/*
 * Wraps three backend calls about a bearer token. Each call builds its URL from
 * Constants.Instance.ApiUrlBase plus a fixed path and posts one request through Rest. Metadata
 * registration and key lookup wrap their payload with CreateSignedRequestAsync. Claiming uses
 * CreateBellaRequestForUserAsync instead, so that request is built for a specific BellaUser. All
 * methods are static and keep no state between calls.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using PELVARA.Api.DTO;
using PELVARA.Api.DTO.User;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.App.Portable.Operations
{
    class BearerOperations : BaseOperations
    {
        #region Public Static Methods
        /// <summary>
        /// Returns no response body because the non-generic PostAsync is used, but a failed post
        /// still surfaces as an exception at the caller's await.
        /// </summary>
        public static async Task RegisterBearerMetaData(string bearerToken, Dictionary<string, string> metadata)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v1/bearer/metadata"
            };

            var payload = new BearerMetadataRequest
            {
                BearerToken = bearerToken,
                Metadata = metadata
            };

            var signedRequest = await CreateSignedRequestAsync(payload);

            await Rest.PostAsync(urlBuilder.ToString(), signedRequest);
        }

        public static async Task<DeviceKeyResponse> GetKeyForBearerAsync(string bearerToken)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v1/device/getkey"
            };

            // The bearer token travels in the DeviceIdentifier field of the key request.
            var payload = new BellaDeviceKeyRequest
            {
                DeviceIdentifier = bearerToken
            };

            var signedRequest = await CreateSignedRequestAsync(payload);

            var r = await Rest.PostAsync<DeviceKeyResponse>(urlBuilder.ToString(), signedRequest).ConfigureAwait(false);

            return r;
        }

        public static async Task<ClaimBearerResponse> ClaimBearerAsync(BellaUser user, Business.Entities.Bearer bearer)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v1/bearer/claim"
            };

            // CustomerId comes from int.Parse of bearer.UserID, so a null, non-numeric or
            // out-of-range UserID throws before anything is sent. Type is always
            // BearerType.Placejar here.
            var request = new ClaimBearerRequest
            {
                BearerToken = bearer.Token,
                CustomerId = int.Parse(bearer.UserID),
                Type = BearerType.Placejar
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(user, request);

            var r = await Rest.PostAsync<ClaimBearerResponse>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }
        #endregion
    }
}
