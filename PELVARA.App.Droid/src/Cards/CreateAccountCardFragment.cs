/*
 * Runs one card in two modes, chosen once at construction by whether a stored user exists. In
 * registration mode, the phone, email, receipt and terms/GDPR inputs feed a CreateAccountModel,
 * and its ValidStateChanged event drives the save button. In settings mode, the phone field is
 * locked and only the email and receipt choice are saved. In registration, typing restarts a
 * one-second timer, and both the timer and loss of focus run phone validation on a background
 * task. Saving registers the user and opens a code card whose pop callback, VerifyUser, finishes
 * verification, push registration and optional card registration.
 */
using System;
using System.Timers;
using Timer = System.Timers.Timer;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading.Tasks;
using Android.Text;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Java.Net;
using Android.Content;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Networking;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Business.PushNotifications;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;

namespace PELVARA.App.Droid.Cards
{
    public class CreateAccountCardFragment : BaseCardFragment
    {
        /// <summary>
        /// Holds the form values and computes ValidState; every input handler writes into it, and
        /// the save button mirrors its validity.
        /// </summary>
        private readonly CreateAccountModel _createAccountModel = new CreateAccountModel();

        private EditText _phoneNumber;
        private EditText _emailEditView;
        private CheckoutButton _saveButton;
        private CheckBox _termsCheckbox;
        private CheckBox _gdprCheckbox;
        private CheckBox _receiptCheckBox;
        private LinearLayout _termAndGdprWrapper;
        private TextView _description;
        private TextView _termsHeading;

        private StandardButton _termsBtn;
        private StandardButton _gdprBtn;
        /// <summary>
        /// Created only in registration mode, so it is null whenever _userExists is true; every use
        /// of it sits behind that check.
        /// </summary>
        private Timer _phoneNumberValidationTimer;

        private string _termsLink = Strings.CreateaccountcardTermsdescriptionText;
        private string _gdprLink = Strings.CreateaccountcardPersonalinformationdescriptionText;
        /// <summary>
        /// Set only through the second constructor. When true, a successful verification goes
        /// straight on to card registration instead of the confirmation modal.
        /// </summary>
        private bool _redirectToCardRegistration;
        /// <summary>
        /// Read once in the constructor, so creating or deleting the user later does not switch
        /// this card's mode.
        /// </summary>
        private bool _userExists;

        public CreateAccountCardFragment()
        {
            _userExists = BellaUserHelper.Instance.Exists();

            if (!_userExists)
            {
                // AutoReset false makes the timer fire once per Start. Keys typed at 0.0, 0.4 and
                // 0.8 s each restart the 1000 ms interval, so validation fires once at 1.8 s.
                _phoneNumberValidationTimer = new Timer()
                {
                    Interval = 1000,
                    AutoReset = false
                };
                _phoneNumberValidationTimer.Elapsed += OnTimerElapsed;
            }

            // Subscribed in both modes. Validation runs inside Task.Run, so this event may arrive
            // off the UI thread.
            _createAccountModel.ValidStateChanged += OnModelValidStateChanged;

            Title = _userExists ? Strings.UsersettingscardUsersettingHeader : Title = Strings.SettingscardCreateuserTextlink;

            IsMovable = false;
        }

        public CreateAccountCardFragment(bool redirectToCardRegistration = false) : this()
        {
            // Runs after the parameterless constructor, so the mode, timer and model subscription
            // are already in place.
            this._redirectToCardRegistration = redirectToCardRegistration;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_create_account, container, false);

            _termAndGdprWrapper = view.FindViewById<LinearLayout>(Resource.Id.termsgdprWrapper);

            _description = view.FindViewById<TextView>(Resource.Id.headerText);
            _description.Text = Strings.CreateaccountcardAccountinformationdescriptionText;
            _termsHeading = view.FindViewById<TextView>(Resource.Id.termsText);
            _termsHeading.Text = Strings.CreateaccountcardTermsTitle;

            _phoneNumber = view.FindViewById<EditText>(Resource.Id.phoneNumberEdit);
            _phoneNumber.AfterTextChanged += OnPhoneEntryEditingChanged;
            // Leaving the phone field validates at once instead of waiting for the timer. A
            // service failure shows the error modal, and any other exception is only reported to
            // analytics, leaving the form unchanged.
            _phoneNumber.FocusChange += (s, e) =>
            {
                if (!_phoneNumber.HasFocus)
                {
                    Task.Run(async () =>
                    {
                        try
                        {
                            await _createAccountModel.ValidatePhoneNumber();
                        }
                        catch (ServiceCallFailedException)
                        {
                            NavigationManager.ShowErrorModal(Strings.errorServiceCallFailedMessage);
                        }
                        catch (Exception ex)
                        {
                            AnalyticsHelper.Instance.SendException(typeof(CreateAccountCardFragment), "Validate phone number threw an unexpected exception", ex, false, nameof(OnCreateView));
                        }
                    });
                }
            };

            _emailEditView = view.FindViewById<EditText>(Resource.Id.emailEdit);
            _emailEditView.AfterTextChanged += OnEMailEntryEditingChanged;

            _receiptCheckBox = view.FindViewById<CheckBox>(Resource.Id.autoReceiptCheckbox);
            _receiptCheckBox.CheckedChange += OnReceiptSwitchValueChanged;
            _receiptCheckBox.Text = Strings.CreateaccountcardSendemaildescriptionText;

            _saveButton = view.FindViewById<CheckoutButton>(Resource.Id.Next);
            _saveButton.Text = Strings.CreateaccoutcardCreateaccountButton;
            _saveButton.Enabled = false;

            _termsBtn = view.FindViewById<StandardButton>(Resource.Id.termsBtn);
            _termsBtn.Text = Strings.SharedTermsTextlink;
            _gdprBtn = view.FindViewById<StandardButton>(Resource.Id.gdprBtn);
            _gdprBtn.Text = Strings.SharedPersonaldataTextlink;

            view.FindViewById<TextView>(Resource.Id.phoneNumberText).Text = Strings.CreateaccountcardPhonenumberLabel;
            view.FindViewById<TextView>(Resource.Id.emailText).Text = Strings.SharedEmailLabel;
            _termsCheckbox = view.FindViewById<CheckBox>(Resource.Id.termsCheckbox);
            _termsCheckbox.CheckedChange += OnTermsCheckedChange;
            _termsCheckbox.Text = _termsLink;

            _gdprCheckbox = view.FindViewById<CheckBox>(Resource.Id.gdprCheckbox);
            _gdprCheckbox.CheckedChange += OnGDPRCheckedChange;
            _gdprCheckbox.Text = _gdprLink;

            // Settings mode: the phone number is shown but locked and faded, the terms block is
            // hidden, and the stored email and receipt choice are filled in.
            if (_userExists)
            {
                _termsHeading.Visibility = ViewStates.Gone;
                _description.Text = Strings.UsersettingscardUsersettingText;
                _phoneNumber.Enabled = false;
                _phoneNumber.Background = null;
                _phoneNumber.Alpha = .40f;
                // Setting Text fires AfterTextChanged, but OnPhoneEntryEditingChanged returns
                // early in this mode, so the null timer is never touched. The email and receipt
                // assignments below flow through their handlers into the model.
                _phoneNumber.Text = BellaUserHelper.Instance.Get().PhoneNumber;
                _emailEditView.Text = BellaUserHelper.Instance.Get().Email;
                _receiptCheckBox.Checked = BellaUserHelper.Instance.Get().AutoReceipt;
                _termAndGdprWrapper.Visibility = ViewStates.Gone;
                _saveButton.Text = Strings.SharedSaveButton;
                _saveButton.Enabled = true;
            }

            return view;
        }

        private void OnTermsCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Consent matters only for registration; in settings mode the checkboxes are hidden
            // and the model is left as it is.
            if (_userExists) return;
            _createAccountModel.TermsOK = _termsCheckbox.Checked;
        }

        private void OnGDPRCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (_userExists) return;
            _createAccountModel.GDPROK = _gdprCheckbox.Checked;
        }

        private void OnGDPRBtnClicked(object sender, EventArgs eventArgs)
        {
            // Shows the GDPR web card on top of this one, which stays on the stack underneath.
            GDPRWebCardFragment gdprWebCardFragment = new GDPRWebCardFragment();
            NavigationManager.Show(gdprWebCardFragment);
            _termsCheckbox.Enabled = true;
        }

        private void OnTermsBtnClicked(object sender, EventArgs eventArgs)
        {
            TermsWebCardFragment termsWebCardFragment = new TermsWebCardFragment();
            NavigationManager.Show(termsWebCardFragment);
            _termsCheckbox.Enabled = true;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            SetScreenAnalytics(AnalyticsConstants.Screen.RegisterAccount, Class.SimpleName);

            // Added here and removed in OnCardHide, so the handler is live only while the card is
            // shown. Show and hide must alternate, or one tap would save twice.
            _saveButton.Click += OnSaveClicked;

            // Brings the button in line with the model in case validity changed while the card was
            // hidden.
            UpdateSaveButtonState();

            // The terms and GDPR buttons are wired only in registration mode, matching their
            // hidden wrapper in settings mode; OnCardHide uses the same check to unwire them.
            if (!_userExists)
            {
                _termsBtn.Click += OnTermsBtnClicked;
                _gdprBtn.Click += OnGDPRBtnClicked;
            }
        }

        public override void OnCardHide()
        {
            base.OnCardHide();

            _saveButton.Click -= OnSaveClicked;

            if (!_userExists)
            {
                _termsBtn.Click -= OnTermsBtnClicked;
                _gdprBtn.Click -= OnGDPRBtnClicked;
            }
        }

        private void OnModelValidStateChanged(object sender, EventArgs e)
        {
            UpdateSaveButtonState();
        }

        private void UpdateSaveButtonState()
        {
            // Posted to the main thread because the model event may come from a background
            // validation task.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Announces only on a transition: an enabled button with an invalid model
                // announces the disabled text, and vice versa. With no change, nothing is
                // announced before Enabled is set.
                if (_saveButton.Enabled && !_createAccountModel.ValidState)
                    _saveButton.AnnounceForAccessibility(Strings.accessibilityConfirmCreateAccountDisabled);
                else if (!_saveButton.Enabled && _createAccountModel.ValidState)
                    _saveButton.AnnounceForAccessibility(Strings.accessibilityConfirmCreateAccountEnabled);
                _saveButton.Enabled = _createAccountModel.ValidState;
            });
        }

        private void OnEMailEntryEditingChanged(object sender, EventArgs e)
        {
            // Runs in both modes; in settings mode OnSaveClicked reads the field directly rather
            // than the model.
            _createAccountModel.EmailAdress = _emailEditView.Text;
        }

        private void OnPhoneEntryEditingChanged(object sender, EventArgs e)
        {
            if (_userExists)
                return;

            // Stop then Start restarts the one-second countdown, so validation waits for a pause
            // in typing, while the model gets each keystroke at once.
            _phoneNumberValidationTimer.Stop();
            _createAccountModel.PhoneNumber = _phoneNumber.Text;
            _phoneNumberValidationTimer.Start();
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread. Validation is skipped when the field is empty or focus has
            // left it; in that second case the focus handler has already started validation.
            if (!string.IsNullOrEmpty(_phoneNumber.Text) && _phoneNumber.IsFocused)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        await _createAccountModel.ValidatePhoneNumber();
                    }
                    catch (ServiceCallFailedException)
                    {
                        NavigationManager.ShowErrorModal(Strings.errorServiceCallFailedMessage);
                    }
                    catch (Exception ex)
                    {
                        AnalyticsHelper.Instance.SendException(typeof(CreateAccountCardFragment), "Validate phone number threw an unexpected exception", ex, false, nameof(OnTimerElapsed));
                    }
                });
            }
        }

        private void OnReceiptSwitchValueChanged(object sender, EventArgs e)
        {
            _createAccountModel.AutoReceipt = _receiptCheckBox.Checked;
        }

        /// <summary>
        /// Pop callback of the code card opened by OnSaveClicked; str goes unchanged to
        /// VerifyUserAsync. As async void, this method must catch every failure itself, and each
        /// catch shows a message modal.
        /// </summary>
        async void VerifyUser(string str)
        {
            NavigationManager.ShowLoaderModal(Strings.VerifyusermodalVerifyuserHeader, Strings.VerifyusermodalVerifyuserText);

            try
            {
                if (await BellaUserHelper.Instance.VerifyUserAsync(str))
                {
                    // After a successful verification, the follow-up steps run in this order:
                    // ticket sync request, bearer metadata update, then push registration.
                    BellaTicketHelper.Instance.RequestSync();

                    // ConfigureAwait(false) lets the rest continue off the UI thread, which is why
                    // the pops and card show below are posted with BeginInvokeOnMainThread.
                    await BearerService.UpdateBearerMetadataAsync(
                        CustomApplication.GetDeviceMetadata()).ConfigureAwait(false);

                    await RemoteNotificationService.Instance.CreateOrUpdateRegistration().ConfigureAwait(false);

                    NavigationManager.HideLoaderModal();

                    MainThread.BeginInvokeOnMainThread(() => NavigationManager.Pop());

                    if (_redirectToCardRegistration)
                    {
                        // Cleared before the await, so a repeated verification does not redirect a
                        // second time.
                        _redirectToCardRegistration = false;

                        // The returned URL opens the card-registration card. The queued Pop before
                        // Show removes one more card, in addition to the Pop queued above.
                        string url = await BellaUserHelper.Instance.BeginRegisterCreditCard().ConfigureAwait(false);

                        RegisterNetsCardFragment cardFragment = new RegisterNetsCardFragment(url);

                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            NavigationManager.Pop();
                            NavigationManager.Show(cardFragment);
                        });
                    }
                    else
                    {
                        NavigationManager.ShowMessageModal(Strings.ConfirmedusermodalRegisteruserHeader,
                            Strings.ConfirmedusermodalRegisteruserText, delegate
                            {
                                NavigationManager.Pop();
                            });
                    }
                }
                else
                {
                    NavigationManager.ShowMessageModal(Strings.ErrorverifyusermodalUnsuccessfulverificationHeader,
                        Strings.ErrorverifyusermodalUnsuccessfulverificationText);
                }
            }
            catch (BellaUserRegisterException e)
            {
                // The exception carries a wait in hours, which string.Format inserts into the
                // message text.
                NavigationManager.ShowMessageModal(Strings.AccountmovedmodalLoginfailedHeader,
                    string.Format(Strings.AccountmovedmodalLoginfailedText, e.RegisterNewDeviceIntervalHours));
            }
            catch (ServiceCallFailedException)
            {
                NavigationManager.ShowMessageModal(Strings.ErrorverifyusermodalUnsuccessfulverificationHeader,
                    Strings.errorServiceCallFailedMessage);
            }
            catch (BackendErrorException bex)
            {
                NavigationManager.ShowMessageModal(Strings.ErrorverifyusermodalUnsuccessfulverificationHeader,
                    bex.Message);
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(typeof(CreateAccountCardFragment),
                    "Unknown error occured verifying user", e, true, nameof(VerifyUser));
                NavigationManager.ShowMessageModal(Strings.ErrorverifyusermodalUnsuccessfulverificationHeader,
                    Strings.ErrorverifyusermodalUnsuccessfulverificationText);
            }
        }

        /// <summary>
        /// async void handler. In settings mode failures of the ChangeEmailAsync call are caught in
        /// this method; the message modals hide the loader.
        /// </summary>
        private async void OnSaveClicked(object sender, EventArgs ea)
        {
            // Settings mode saves only the email and the receipt choice; the phone number cannot
            // change here.
            if (_userExists)
            {
                NavigationManager.ShowLoaderModal(Strings.UpdateusermodalUpdateuserHeader,
                    Strings.UpdateusermodalUpdateuserText);
                try
                {
                    await BellaUserHelper.Instance.ChangeEmailAsync(_emailEditView.Text, _receiptCheckBox.Checked);
                    // Hiding the loader, popping this card and showing the confirmation share one
                    // main-thread block, so they run in that order.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        NavigationManager.HideLoaderModal();
                        NavigationManager.Pop();
                        NavigationManager.ShowMessageModal(string.Empty, Strings.popupUpdatedUserSettingsTitle);
                    });
                }
                catch (ServiceCallFailedException)
                {
                    NavigationManager.ShowMessageModal(string.Empty, Strings.errorServiceCallFailedMessage);
                }
                catch (BackendErrorException bex)
                {
                    NavigationManager.ShowMessageModal(string.Empty, bex.Message);
                }
                catch (Exception e)
                {
                    AnalyticsHelper.Instance.SendException(typeof(CreateAccountCardFragment),
                        "Unknown error occured updating user", e, true, nameof(OnSaveClicked));
                    NavigationManager.ShowErrorModal();
                }
            }
            else
            {
                NavigationManager.ShowLoaderModal(Strings.RegisterusermodalRegisteruserHeader,
                    Strings.RegisterusermodalRegisteruserText);

                try
                {
                    // Only a true result opens the code card. A false result hides the loader
                    // modal and shows an error message.
                    if (await BellaUserHelper.Instance.RegisterUserAsync(_createAccountModel.ToBellaUser()).ConfigureAwait(false))
                    {
                        NavigationManager.HideLoaderModal();
                        CodeCardFragment codeCardFragment = new CodeCardFragment();
                        // VerifyUser runs when the code card pops, which continues the
                        // registration from there.
                        codeCardFragment.PopCallback += VerifyUser;

                        // Posted because the ConfigureAwait(false) above may leave this code off
                        // the UI thread.
                        MainThread.BeginInvokeOnMainThread(() => { NavigationManager.Show(codeCardFragment); });
                    }
                    else
                    {
                        NavigationManager.ShowMessageModal(Strings.ErrorregisterusermodalErrorregisteruserHeader,
                            Strings.ErrorregisterusermodalErrorregisteruserText);
                    }
                }
                catch (ServiceCallFailedException)
                {
                    NavigationManager.ShowMessageModal(Strings.ErrorregisterusermodalErrorregisteruserHeader,
                        Strings.errorServiceCallFailedMessage);
                }
                catch (BackendErrorException bex)
                {
                    NavigationManager.ShowMessageModal(Strings.ErrorregisterusermodalErrorregisteruserHeader,
                        bex.Message);
                }
                catch (Exception e)
                {
                    // Unexpected failures are reported to analytics, then shown with the generic
                    // registration error text.
                    AnalyticsHelper.Instance.SendException(typeof(CreateAccountCardFragment),
                        "Unknown error occured creating user", e, true, nameof(OnSaveClicked));

                    NavigationManager.ShowMessageModal(Strings.ErrorregisterusermodalErrorregisteruserHeader,
                        Strings.ErrorregisterusermodalErrorregisteruserText);
                }
            }
        }
    }
}
