using PELVARA.Api.DTO.Error;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Services
{
    /// <summary>
    /// What every way of logging in shares: after a login the user's data is synced and the
    /// analytics context set; a logout wipes the user's data from the device.
    /// </summary>
    public abstract class AbstractAuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// A blacklisted or deactivated user is told so; any other reason reads as a plain logout.
        /// </summary>
        public async Task Logout(bool triggerUserNotificationForDataWiped = true, BackendErrorCode? reason = null)
        {
            var errorCode = reason is BackendErrorCode.UserBlacklisted or BackendErrorCode.UserBlacklistedOrDeactivated
                ? ErrorCode.UserBlacklisted
                : ErrorCode.NoUserRegistered;

            await BellaUserHelper.Instance.WipeUserData(triggerUserNotificationForDataWiped, errorCode).ConfigureAwait(false);
        }

        /// <summary>
        /// The new user's tickets, travel fund and profile are synced at once.
        /// </summary>
        public async Task OnLogin(Type type)
        {
            AnalyticsHelper.Instance.SendLog(type.Name, "User logged in");
            BellaUserHelper.Instance.RequestSync(true);
            BellaTicketHelper.Instance.RequestSync(true);
            TravelFundHelper.Instance.RequestSync(true);
            await AnalyticsHelper.Instance.SetMetaForAppCenter().ConfigureAwait(false);
        }
    }
}
