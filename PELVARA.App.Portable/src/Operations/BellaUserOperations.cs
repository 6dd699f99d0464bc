/*
 * Calls the backend's user endpoints for registration, verification, profile read and update,
 * travel fund lookup and transaction data. Register and verify wrap their payload with
 * CreateSignedRequestAsync and carry no user credentials. The remaining calls build their request
 * with CreateBellaRequestForUserAsync, from either a BellaUser or a user id and secret. Each
 * method builds its URL from Constants.Instance.ApiUrlBase and a fixed path, posts once through
 * Rest and returns the deserialized reply. Awaits use ConfigureAwait(false), so code after them
 * may run off the caller's synchronization context.
 */
using System;
using System.Threading.Tasks;
using PELVARA.Api.DTO.User;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.Export;
using PELVARA.Bob.DTO.User;

namespace PELVARA.App.Portable.Operations
{
    class BellaUserOperations : BaseOperations
    {
        /// <summary>
        /// Needs no existing user: the phone number, email and auto-receipt flag are wrapped only
        /// by CreateSignedRequestAsync.
        /// </summary>
        public static async Task<BellaUserRegisterResponseV2> RegisterAsync(string phoneNumber, string email, bool autoReceipt)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v2/user/register"
            };

            var payload = new BellaUserRegisterRequestV2
            {
                PhoneNumber = phoneNumber,
                Email = email,
                AutoReceipt = autoReceipt
            };

            var signedRequest = await CreateSignedRequestAsync(payload);

            var r = await Rest.PostAsync<BellaUserRegisterResponseV2>(urlBuilder.ToString(), signedRequest).ConfigureAwait(false);

            return r;
        }

        public static async Task<BellaUserVerifyResponseV2> VerifyAsync(int userId, string code, string bearerToken)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v2/user/verify"
            };

            var payload = new BellaUserVerifyRequestV2
            {
                UserId = userId,
                Code = code,
                BearerToken = bearerToken
            };

            var signedRequest = await CreateSignedRequestAsync(payload);
            // The catch rethrows with a bare throw, so any exception from the post reaches the
            // caller unchanged and keeps its original stack trace.
            try
            {

                var r = await Rest.PostAsync<BellaUserVerifyResponseV2>(urlBuilder.ToString(), signedRequest).ConfigureAwait(false);

                return r;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static async Task<BellaUserResponse> GetUserAsync(int userId, string secret)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v2/user/get"
            };

            // BellaVoid is the payload when the endpoint needs only the caller's identity. This
            // overload takes the id and secret directly rather than a BellaUser.
            var bellaRequest = await CreateBellaRequestForUserAsync(userId, secret, new BellaVoid());

            var r = await Rest.PostAsync<BellaUserResponse>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }

        public static async Task<UserOperationResponse> UpdateUsersEmailAndAutoReceiptAsync(BellaUser user)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v1/user/op"
            };

            // Only Id, Email and AutoReceipt are set on the User sent, so its other members keep
            // their default values. Op selects UpdateProfile as the operation to apply.
            var userOperationRequest = new UserOperationRequestV2
            {
                User = new User
                {
                    Id = user.UserIdInt,
                    Email = user.Email,
                    AutoReceipt = user.AutoReceipt
                },
                Op = UserOperation.UpdateProfile
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(user, userOperationRequest);
            var r = await Rest.PostAsync<UserOperationResponse>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }

        public static async Task<TravelFund> GetTravelFundAsync(BellaUser user)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v2/travelfund/get"
            };

            // Uses the same empty BellaVoid payload, so the reply depends only on which user the
            // request is built for.
            var bellaRequest = await CreateBellaRequestForUserAsync(user, new BellaVoid());

            var r = await Rest.PostAsync<TravelFund>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }

        public static async Task<SendTransactionDataResponse> SendTransactionDataAsync(BellaUser user, SendTransactionDataRequest req)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/bella/user/gettransactiondata"
            };

            // The caller's request object is passed through as given. This method adds only the
            // user wrapping and the URL.
            var bellaRequest = await CreateBellaRequestForUserAsync(user, req);

            var r = await Rest.PostAsync<SendTransactionDataResponse>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }
    }
}
