/*
 * Registers a user and verifies the code sent to them by SMS. Register posts the phone number,
 * email, auto-receipt flag, bearer token, attest string and key identifier to the v3 register
 * endpoint. Verify posts the user ID, the code and the bearer token to the v2 verify endpoint.
 * Both go through PostSignedRequestWithFallback, not the per-user request wrapper that the
 * subscription calls use.
 */
using LazyCache;
using System;
using System.Threading.Tasks;
using PELVARA.Api.DTO.User;
using PELVARA.App.Portable.Operations.UrlBuilders;

namespace PELVARA.App.Portable.Operations
{
	internal class VerificationCodeOperation : BaseOperations
	{
		public static async Task<BellaUserRegisterResponseV2> RegisterUserAndSendSMSCodeAsync(string phoneNumber, string email, bool autoReceipt, string bearerToken, string attestString, string keyIdentifier)
		{
			var uri = new UrlBuilder(Constants.Instance.ApiUrlBase)
			{
				Path = "api/v3/user/register"
			}.ToString();

            var payload = new BellaUserRegisterRequestV3 { PhoneNumber = phoneNumber, Email = email, AutoReceipt = autoReceipt, BearerToken = bearerToken, AttestString = attestString, KeyIdentifier = keyIdentifier };

            // The type arguments are the response first and then the request, so this V3 request
            // expects a V2 response.
            var response = await PostSignedRequestWithFallback<BellaUserRegisterResponseV2, BellaUserRegisterRequestV3>(uri, payload);

			return response;
		}

		public static async Task<BellaUserVerifyResponseV2> VerifyUserAsync(int userId, string code, string bearerToken)
		{
			var uri = new UrlBuilder(Constants.Instance.ApiUrlBase)
			{
				Path = "api/v2/user/verify"
			}.ToString();

			var payload = new BellaUserVerifyRequestV2 { UserId = userId, Code = code, BearerToken = bearerToken };

            var response = await PostSignedRequestWithFallback<BellaUserVerifyResponseV2, BellaUserVerifyRequestV2>(uri, payload);

			return response;
		}
	}
}
