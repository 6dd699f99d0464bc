/*
 * Builds a settings menu card with four list buttons whose text and visibility depend on whether
 * BellaUserHelper holds a user. Each click leads to account creation, adding or removing a credit
 * card, sign-out, or account deletion. OnCreateView finds the buttons and sets their first text.
 * Click handlers are attached in OnCardShow and detached in OnCardHide and
 * UnregisterContentChangedListeners, so they are live only while the card is shown. Sign-out and
 * card removal first pass through a confirm modal, and the credit-card action disables all four
 * buttons while it works.
 */
using System;
using Android.OS;
using Android.Views;
using Microsoft.Maui.ApplicationModel;
using PELVARA.Api.DTO.Error;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Cards
{
    /// <summary>
    /// OnCardShow, the enable helpers and UnhookButtonEvents use the button fields without null
    /// checks, so they rely on OnCreateView having assigned them first.
    /// </summary>
    public class PickSettingsActionCardFragment : BaseCardFragment
    {
        private ListButton _registerCCButton;
        private ListButton _createAccountButton;
        private ListButton _logOutButton;
        private ListButton _deleteAccountButton;

        public PickSettingsActionCardFragment()
        {
            Title = Strings.SettingscardSettingsHeader;
            IsMovable = false;
        }

        public override View OnCreateView(
            LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = inflater.Inflate(
                Resource.Layout.card_pick_settings_action,
                container,
                false);

            _createAccountButton = view.FindViewById<ListButton>(
                Resource.Id.button_createAccount);

            // The same button opens CreateAccountCardFragment either way; only its label changes,
            // to the user-settings header when a user exists and to the create-user link
            // otherwise.
            _createAccountButton.Text = BellaUserHelper.Instance.Exists()
                ? Strings.UsersettingscardUsersettingHeader
                : Strings.SettingscardCreateuserTextlink;

            _registerCCButton = view.FindViewById<ListButton>(
                Resource.Id.button_registerCreditCard);

            // UpdateCreditCardButtonText does nothing while the field is null, so it has to run
            // after the lookup above. OnCardShow calls it again so the label follows a card added
            // or removed while this card was hidden.
            UpdateCreditCardButtonText();

            _logOutButton = view.FindViewById<ListButton>(
                Resource.Id.button_logOut);

            _logOutButton.Text = Strings.SettingscardSignoutTextlink;

            // Read once and used for both visibility choices. Gone, unlike Invisible, also removes
            // the sign-out and delete buttons from the layout when no user is stored.
            var userExists = BellaUserHelper.Instance.Exists();

            _deleteAccountButton = view.FindViewById<ListButton>(
                Resource.Id.button_deleteAccount);

            _deleteAccountButton.Text = Strings.DeleteaccountcardDeleteaccountTitle;

            _logOutButton.Visibility = userExists
                ? ViewStates.Visible
                : ViewStates.Gone;

            _deleteAccountButton.Visibility = userExists
                ? ViewStates.Visible
                : ViewStates.Gone;

            return view;
        }

        /// <summary>
        /// Shows the remove text only when a user exists and that user's HasCreditCard is true. The
        /// &amp;&amp; short-circuits, so Get is not called without a stored user. For example, no
        /// user gives the add text, a user without a card gives the add text, and a user with a
        /// card gives the remove text.
        /// </summary>
        private void UpdateCreditCardButtonText()
        {
            if (_registerCCButton != null)
                _registerCCButton.Text = BellaUserHelper.Instance.Exists()
                                         && BellaUserHelper.Instance.Get().HasCreditCard
                    ? Strings.SettingscardRemovecreditcardTextlink
                    : Strings.SettingscardAddcreditcardTextlink;
        }

        private void OnCreateAccountButtonClicked(object sender, EventArgs e)
        {
            NavigationManager.Show(new CreateAccountCardFragment());
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            SetScreenAnalytics(AnalyticsConstants.Screen.MyAccount,
                Class.SimpleName);

            UpdateCreditCardButtonText();

            // Each show adds the handlers and each hide removes them. Without the matching
            // removal, a second show would attach a handler twice and one tap would run it twice.
            _createAccountButton.Click +=
                OnCreateAccountButtonClicked;

            _registerCCButton.Click +=
                OnRegisterCCButtonClicked;

            _logOutButton.Click +=
                OnLogoutButtonClicked;

            _deleteAccountButton.Click +=
                OnDeleteAccountButtonClicked;
        }

        /// <summary>
        /// The chained assignment gives all four buttons the same Enabled value in one statement;
        /// EnableAllButtons is its mirror.
        /// </summary>
        private void DisableAllButtons()
        {
            _createAccountButton.Enabled =
                _registerCCButton.Enabled =
                    _logOutButton.Enabled =
                        _deleteAccountButton.Enabled = false;
        }

        private void EnableAllButtons()
        {
            _createAccountButton.Enabled =
                _registerCCButton.Enabled =
                    _logOutButton.Enabled =
                        _deleteAccountButton.Enabled = true;
        }

        /// <summary>
        /// Signing out happens only in OnLogoutConfirmClick, which the confirm modal calls.
        /// </summary>
        private void OnLogoutButtonClicked(object sender, EventArgs e)
        {
            NavigationManager.ShowConfirmModal(
                Strings.UsersignoutmodalSignoutHeader,
                Strings.UsersignoutmodalSignoutdescriptionText,
                OnLogoutConfirmClick);
        }

        private void OnDeleteAccountButtonClicked(object sender, EventArgs e)
        {
            NavigationManager.Show(new DeleteAccountCardFragment());
        }

        /// <summary>
        /// User data is wiped before this card is popped and the Tickets tab is selected.
        /// </summary>
        private async void OnLogoutConfirmClick(object sender, EventArgs e)
        {
            await BellaUserHelper.Instance.WipeUserData();

            NavigationManager.Pop();

            NavigationManager.ChangeTabTo(Tab.Tickets);
        }

        /// <summary>
        /// There are three branches. With no user, a modal offers account creation. A user with a
        /// card is asked to confirm removal. Otherwise card registration starts. The buttons are
        /// disabled first so a second tap during the await cannot start another registration.
        /// EnableAllButtons runs on every branch, including after the catch; in the modal branches
        /// it runs as soon as the modal is shown, not when it closes.
        /// </summary>
        private async void OnRegisterCCButtonClicked(object sender, EventArgs e)
        {
            DisableAllButtons();

            if (!BellaUserHelper.Instance.Exists())
            {
                NavigationManager.ShowConfirmModal(
                    Strings.NoaccountmodalNoaccountHeader,
                    Strings.NoaccountcreditcardmodalNoaccountText,
                    (s, a) =>
                        {
                            // Go to create account view
                            NavigationManager.Show(new CreateAccountCardFragment(true));
                        });
            }
            else if (BellaUserHelper.Instance.Get().HasCreditCard)
            {
                // Fjern kort funktionalitet
                NavigationManager.ShowConfirmModal(
                    Strings.RemovecreditcardmodalRemovecreditcardHeader,
                    Strings.messageCancelCreditCard,
                    OnRemoveCardConfirmClick);
            }
            else
            {
                try
                {
                    // The helper supplies the URL, which RegisterNetsCardFragment loads as a web
                    // page.
                    var url =
                        await BellaUserHelper.Instance.BeginRegisterCreditCard();
                    var cardFragment = new RegisterNetsCardFragment(url);
                    NavigationManager.Show(cardFragment);
                }
                catch (Exception)
                {
                    // Any failure while getting the URL shows the generic service-call error here
                    // rather than leaving the async void handler.
                    NavigationManager.ShowErrorModal(
                        Strings.errorServiceCallFailedMessage);
                }
            }

            EnableAllButtons();
        }

        /// <summary>
        /// Runs from the removal confirm modal, and Pop runs only after CancelCreditCard succeeds.
        /// A ServiceCallFailedException shows the generic message. A BackendErrorException shows
        /// the server's own message. Anything else is sent to analytics and shown as a registration
        /// failure. The general Exception clause must stay last, because C# rejects a general catch
        /// placed before more specific ones.
        /// </summary>
        private async void OnRemoveCardConfirmClick(object sender, EventArgs e)
        {
            try
            {
                await BellaUserHelper.Instance.CancelCreditCard();
                NavigationManager.Pop();
            }
            catch (ServiceCallFailedException)
            {
                NavigationManager.ShowErrorModal(
                    Strings.errorServiceCallFailedMessage);
            }
            catch (BackendErrorException bex)
            {
                NavigationManager.ShowErrorModal(bex.Error.Message);
            }
            catch (Exception ex)
            {
                AnalyticsHelper.Instance.SendException(
                    typeof(PickSettingsActionCardFragment),
                    "Unknown error occured canceling card", ex,
                    false,
                    "OnRemoveCardConfirmClick");
                NavigationManager.ShowErrorModal(Strings.errorRegistrationFailed);
            }
        }

        public override void OnCardHide()
        {
            base.OnCardHide();
            UnhookButtonEvents();
        }

        /// <summary>
        /// Both this path and OnCardHide unhook. Removing a handler that is not attached has no
        /// effect on a C# event, so running both is harmless.
        /// </summary>
        public override void UnregisterContentChangedListeners()
        {
            base.UnregisterContentChangedListeners();
            UnhookButtonEvents();
        }

        private void UnhookButtonEvents()
        {
            _createAccountButton.Click -=
                OnCreateAccountButtonClicked;

            _registerCCButton.Click -=
                OnRegisterCCButtonClicked;

            _logOutButton.Click -=
                OnLogoutButtonClicked;

            _deleteAccountButton.Click -=
                OnDeleteAccountButtonClicked;
        }
    }
}
