/*
 * A card with one text field that takes either a hospital code or a voucher code, chosen by a
 * constructor flag. The flag sets the title, hint, input type and validation handler. OK stays
 * enabled only while InputValidation accepts the current text. On confirm, BellaTicketHelper syncs
 * tickets for the code behind a loader modal; any failure is sent to analytics and shown as a
 * generic error modal.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Cards
{
    public class RedeemVoucherCardFragment : BaseCardFragment
    {
        private EditText _editbox;
        private InputMethodManager _inputMethodManager;
        private CheckoutButton _confirmButton;
        /// <summary>
        /// The out value of ValidateHospitalCode on each edit in hospital mode; the hospital sync
        /// sends this instead of the raw text.
        /// </summary>
        private string _ssNumberNormalized;
        private readonly bool _hospitalJourney;

        /// <summary>
        /// The default is true, so constructing the card without an argument opens hospital mode.
        /// </summary>
        public RedeemVoucherCardFragment(bool hospitalJourney = true)
        {
            _hospitalJourney = hospitalJourney;

            Title = hospitalJourney
                 ? Strings.VouchercardMedicalTitle
                 : Strings.VouchercardVoucherCodeTitle;

            IsMovable = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.card_redeem_voucher, container, false);

            _editbox = view.FindViewById<EditText>(Resource.Id.redeemVoucher_input);

            if (_hospitalJourney)
            {
                _editbox.InputType = InputTypes.ClassText | InputTypes.TextFlagCapCharacters;
                _editbox.Hint = Strings.VouchercardMedicalPlaceholder;
                _editbox.AfterTextChanged += OnSSNnumberEditingChanged;

                view.FindViewById<TextView>(Resource.Id.voucherInput_placeholder).Text = Strings.VouchercardMedicalPlaceholder;
            }
            else
            {
                _editbox.Hint = Strings.VouchercardVoucherCodePlaceholder;
                _editbox.AfterTextChanged += OnVoucherEditingChanged;

                view.FindViewById<TextView>(Resource.Id.voucherInput_placeholder).Text = Strings.VouchercardVoucherCodePlaceholder;
            }

            _editbox.RequestFocus();

            // The keyboard is forced open for the focused field; OnCardHide closes it through the
            // same manager using the field's window token.
            _inputMethodManager = (Context.GetSystemService(Context.InputMethodService) as InputMethodManager);
            _inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
            _inputMethodManager.ShowSoftInput(_editbox, ShowFlags.Forced);

            _confirmButton = view.FindViewById<CheckoutButton>(Resource.Id.redeemVoucher_confirmButton);
            _confirmButton.Text = Strings.SharedOkButton;
            // Stays disabled until an edit passes validation.
            _confirmButton.Enabled = false;

            _confirmButton.Click += ConfirmButtonClick;

            return view;
        }

        private void OnVoucherEditingChanged(object sender, AfterTextChangedEventArgs e)
        {
            var validated = InputValidation.ValidateVoucherCodeLength(_editbox.Text);

            // Announces only when the state flips: enabled to invalid announces disabled, and
            // disabled to valid announces enabled. Repeated valid keystrokes stay silent.
            if (_confirmButton.Enabled && !validated)
                _confirmButton.AnnounceForAccessibility(Strings.accessibilityConfirmButtonDisabled);
            else if (!_confirmButton.Enabled && validated)
                _confirmButton.AnnounceForAccessibility(Strings.accessibilityConfirmButtonEnabled);

            _confirmButton.Enabled = validated;
        }

        private void OnSSNnumberEditingChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Overwritten on every edit, so the confirm sends the value from the latest text.
            var validated = InputValidation.ValidateHospitalCode(_editbox.Text, out _ssNumberNormalized);

            if (_confirmButton.Enabled && !validated)
                _confirmButton.AnnounceForAccessibility(Strings.accessibilityConfirmButtonDisabled);
            else if (!_confirmButton.Enabled && validated)
                _confirmButton.AnnounceForAccessibility(Strings.accessibilityConfirmButtonEnabled);

            _confirmButton.Enabled = validated;
        }

        private async void ConfirmButtonClick(object sender, EventArgs e)
        {
            // The loader is hidden once the sync completes or throws.
            NavigationManager.ShowLoaderModal(Strings.VoucherLoadingTitle, string.Empty);

            try
            {
                if (_hospitalJourney)
                {
                    await BellaTicketHelper.Instance.SyncTicketsForHospital(_ssNumberNormalized);
                }
                else
                {
                    // Voucher mode sends the raw field text, with no normalized copy.
                    await BellaTicketHelper.Instance.SyncTicketsForVoucher(_editbox.Text);
                }
            }
            catch (Exception ex)
            {
                AnalyticsHelper.Instance.SendException(typeof(RedeemVoucherCardFragment), "Redeeming voucher failed", ex, false);
                NavigationManager.ShowErrorModal();
            }

            // The catch handles every exception, so this line runs after both success and failure.
            NavigationManager.HideLoaderModal();
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            // The null-conditional skips the announcement while the field is unset.
            _editbox?.AnnounceForAccessibility(_editbox.Hint);
        }

        public override void OnCardHide()
        {
            base.OnCardHide();

            _inputMethodManager.HideSoftInputFromWindow(_editbox.WindowToken, HideSoftInputFlags.None);
        }
    }
}
