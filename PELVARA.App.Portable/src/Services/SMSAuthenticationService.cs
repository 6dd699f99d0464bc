/*
 * Runs a two-step SMS sign-up. The first call registers the phone number and email under the
 * anonymous bearer and keeps the returned, still unverified user id on the instance. The second
 * call checks the code for that id, saves the user and the email, clears the pending id and
 * completes the login. The two calls must be made in that order on the same instance, normally the
 * static Instance.
 */
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Utilities;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Helpers;
using System.Threading.Tasks;

namespace PELVARA.App.Portable.Services
{
    public class SMSAuthenticationService : AbstractAuthenticationService
    {
        /// <summary>
        /// Carries the unverified user id from the first step to the second. Null means no
        /// registration is pending.
        /// </summary>
        int? _nonVerifiedUserIdInt = null;
        public static SMSAuthenticationService Instance = new SMSAuthenticationService();

        public async Task InitializeUserRegistrationAndSendSMSCode(string phoneNumber, string email, bool autoReceipt, string attestString, string keyIdentifier)
        {
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.RequestSMSCode());
            var bearerToken = await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync() ?? throw new System.Exception("BearerToken is null for request code");
            _nonVerifiedUserIdInt = (await VerificationCodeOperation.RegisterUserAndSendSMSCodeAsync(phoneNumber, email, autoReceipt, bearerToken, attestString,keyIdentifier).ConfigureAwait(false)).UserId;
        }

        public async Task VerifySMSCodeAndLogIn(string verificationCode, string email, bool autoReceipt)
        {
            if (!_nonVerifiedUserIdInt.HasValue) throw new NonVerifiedUserMissingException();

            // A bearer for the pending user id, fetched or newly saved, authorizes the
            // verification request.
            var bearer = await BearerService.GetOrSaveNewBearerForUser(_nonVerifiedUserIdInt.ToString());
            var response = await VerificationCodeOperation.VerifyUserAsync(_nonVerifiedUserIdInt.Value, verificationCode, bearer.Token).ConfigureAwait(false);

            if (!response.Result)
            {
                // A rejected code throws with the response's interval hours. The pending id is
                // kept, so another code can be tried.
                throw new BellaUserRegisterException(response.RegisterNewAppBearerIntervalHours);
            }

            var user = (BellaUser)response;
            
            await BellaUserHelper.Instance.SaveAndSendUpdateEventAsync(user, false);
            await BellaUserHelper.Instance.ChangeEmailAsync(email, autoReceipt);

            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.RegisterUser());

            // Cleared only after the save and the email change have succeeded, since an exception
            // above leaves the id pending.
            _nonVerifiedUserIdInt = null;
            await OnLogin(typeof(SMSAuthenticationService));
        }  
    }
}
