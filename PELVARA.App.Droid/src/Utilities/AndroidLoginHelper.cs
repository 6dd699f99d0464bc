/*
 * Android side of the login prompt. It checks whether a user exists and, if not, shows a confirm
 * modal. Accepting flags the current card and routes to the account action for the computed state;
 * the optional close action pops the card. DoAccountActionFromState is public, so other flows can
 * run the same routing.
 */
using System.Diagnostics.CodeAnalysis;
using PELVARA.App.Droid.Cards;
using PELVARA.App.Droid.Framework;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Screens.Base;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Utilities;

public class AndroidLoginHelper : AbstractLoginHelper<BaseCardFragment>
{
    /// <summary>
    /// Casts the base navigation manager to the concrete Android type. An instance built with
    /// another INavigationManagerDroid implementation throws InvalidCastException here when a modal
    /// or navigation is needed.
    /// </summary>
    private NavigationManager AndroidNavManager => (NavigationManager)_navigationManager;

    public AndroidLoginHelper(INavigationManagerDroid<BaseCardFragment> navigationManager) : base(navigationManager)
    {
    }

    [SuppressMessage("Style", "VSTHRD200:Use \"Async\" suffix for async methods")]
    public async Task<bool> ShowLoginDialogIfNotLoggedIn(string reasonNeededForLogin, bool popOnClose = false, bool redirectToCardRegistrationOnComplete = false)
    {
        var user = await BellaUserHelper.Instance.GetUserAsync(false);

        if (user is not null)
        {
            // Returns false when no dialog was shown; the true below means the modal was shown.
            return false;
        }

        var state = await AuthenticationHelper.GetAccountActionStateAsync(user);

        AndroidNavManager.ShowConfirmModal(
            Strings.NoaccountmodalNoaccountHeader,
            reasonNeededForLogin,
            async (s, _) =>
            {
                AndroidNavManager.FlagCurrentCard();

                await DoAccountActionFromState(state, redirectToCardRegistrationOnComplete, s);
            },
            popOnClose
                ? (s, _) =>
                    {
                        AndroidNavManager.Pop(new CloseCardEventArgs(false));
                    }
                : null);

        return true;
    }

    public async Task DoAccountActionFromState(AuthenticationHelper.AccountActionState state, bool redirectToCardRegistrationOnComplete, object? sender)
    {
        // Only the CreateUser state leads anywhere; every other state returns without navigating.
        if (state is AuthenticationHelper.AccountActionState.CreateUser)
        {
            AndroidNavManager.Show(new CreateAccountCardFragment(
                redirectToCardRegistrationOnComplete), true, sender);
        }
    }
}
