/*
 * Declares logout, with an optional data-wiped notification flag and a backend error reason, plus
 * a login hook.
 */
using PELVARA.Api.DTO.Error;

namespace PELVARA.App.Portable.Services
{
    public interface IAuthenticationService
    {
        Task Logout(bool triggerUserNotificationForDataWiped = true, BackendErrorCode? reason = null);

        Task OnLogin(System.Type type);
    }
}
