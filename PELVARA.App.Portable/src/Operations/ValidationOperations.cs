/*
 * Asks the API whether a phone number is valid, sending it through the inherited signing step and
 * returning the server's boolean answer.
 */
using System.Threading;
using System.Threading.Tasks;
using PELVARA.Api.DTO.Validation;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Operations
{
    internal class ValidationOperations : BaseOperations
    {
        public static async Task<bool> VerifyPhoneNumberAsync(string phoneNumber, CancellationToken ct)
        {
            string uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "/api/v1/validate/phonenumber" }.ToString();

            // ValidTypes combines three PhoneNumberType flags with bitwise OR, so one request
            // carries all three accepted kinds.
            PhoneNumberValidationRequest payload = new PhoneNumberValidationRequest
            {
                PhoneNumber = phoneNumber, 
                ValidTypes = (PhoneNumberType.FixedLine | PhoneNumberType.FixedLineOrMobile | PhoneNumberType.Mobile)
            };

            var signedRequest = await CreateSignedRequestAsync(payload);
            var r = await Rest.PostAsync<bool>(uri, signedRequest, ct).ConfigureAwait(false);
            return r;
        }
    }
}
