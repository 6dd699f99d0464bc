/*
 * Returns the SMSAuthenticationService singleton, treats a user as logged in when its Secret is
 * non-null, and always reports the LEGACY_LOGIN_OR_EDIT_PROFILE state.
 */
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Services;

namespace PELVARA.App.Portable.Helpers
{
	public static class AuthenticationHelper
	{
		public enum AccountActionState
		{
			LEGACY_LOGIN_OR_EDIT_PROFILE = 0,
			CreateUser = 1,
		}

		public static IAuthenticationService GetAuthenticationService()
		{
			return SMSAuthenticationService.Instance;
		}

		public static bool IsLoggedIn(BellaUser? user)
		{
			// A null user counts as not logged in.
			return user?.Secret != null;
		}

        public static async Task<AccountActionState> GetAccountActionStateAsync(BellaUser? user)
        {
            return AccountActionState.LEGACY_LOGIN_OR_EDIT_PROFILE;
        }
    }
}
