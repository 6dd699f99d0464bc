/*
 * Collects a date of birth and a code on a card and asks for a hospital ticket to be issued from
 * them. After every edit, both fields are joined with a colon and checked by
 * InputValidation.ValidateHospitalCode. The confirm button stays enabled only while that check
 * passes, and a screen reader hears when it changes state. Confirming shows a loader, sends the
 * two raw texts to IssueHospitalTicketWithDoB, reports any failure to analytics and an error
 * modal, and then hides the loader. Showing the card focuses the date field and opens the
 * keyboard, and hiding it closes the keyboard.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using Microsoft.Maui.ApplicationModel;
using Re = Resource;
using View = Android.Views.View;

namespace PELVARA.App.Droid.Cards
{
	public class HospitalCodeVoucherCardFragment : BaseCardFragment
	{
		private EditText _editDOBInput;
		private EditText _editCodeInput;

		private CheckoutButton _confirmButton;

		public HospitalCodeVoucherCardFragment()
		{
			Title = Strings.VouchercardMedicalTitle;
			IsMovable = false;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Re.Layout.card_voucher_medical, container, false);

			_editDOBInput = view.FindViewById<EditText>(Re.Id.card_voucher_medical_birthdate);
			_editCodeInput = view.FindViewById<EditText>(Re.Id.card_voucher_medical_input);
			view.FindViewById<TextView>(Re.Id.card_voucher_medical_header_dob).Text = Strings.VouchercardMedicalDoBHeader;
			view.FindViewById<TextView>(Re.Id.card_voucher_medical_header_input).Text = Strings.VouchercardMedicalCodeHeader;
			_editDOBInput.Hint = Strings.VouchercardMedicalDoBHint;
			_editCodeInput.Hint = Strings.VouchercardMedicalCodeHint;

			// Both fields share one handler, so validity is always recomputed from both texts,
			// whichever of them changed.
			_editDOBInput.AfterTextChanged += OnSSNNumberEditingChanged;
			_editCodeInput.AfterTextChanged += OnSSNNumberEditingChanged;

			_confirmButton = view.FindViewById<CheckoutButton>(Re.Id.card_voucher_medical_button);
			_confirmButton.Text = Strings.SharedOkButton;
			// The button starts disabled because both fields are empty after inflation. Only the
			// text-changed handler can enable it.
			_confirmButton.Enabled = false;
			_confirmButton.Click += ConfirmButtonClick;

			return view;
		}

		private void OnSSNNumberEditingChanged(object sender, AfterTextChangedEventArgs e)
		{
			// Example: a date field holding "a" and a code field holding "b" give the combined
			// value "a:b", which is the only input the validator sees.
			string ssn = $"{_editDOBInput.Text}:{_editCodeInput.Text}";
			bool isValid = InputValidation.ValidateHospitalCode(ssn, out string _);

			// The current Enabled value is read before it is overwritten at the end. This means a
			// screen reader hears only real transitions, and edits that keep the same validity
			// announce nothing.
			if (_confirmButton.Enabled && !isValid)
			{
				_confirmButton.AnnounceForAccessibility(Strings.accessibilityConfirmButtonDisabled);
			}
			else if (!_confirmButton.Enabled && isValid)
			{
				_confirmButton.AnnounceForAccessibility(Strings.accessibilityConfirmButtonEnabled);
			}

			_confirmButton.Enabled = isValid;
		}

		/// <summary>
		/// Exceptions from issuing are caught here. The loader is hidden whether or not the call
		/// throws, and nothing escapes the async void handler.
		/// </summary>
		private async void ConfirmButtonClick(object sender, EventArgs e)
		{
			// The loader is shown before the try block, so the finally block always has a loader
			// to hide.
			NavigationManager.ShowLoaderModal(Strings.VoucherLoadingTitle, "");

			// Both texts are captured before the await, so edits made while the request runs do
			// not change what is sent.
			string card = _editDOBInput.Text;
			string passed = _editCodeInput.Text;

			try
			{
				await BellaTicketHelper.Instance.IssueHospitalTicketWithDoB(card, passed);
			}
			catch (Exception ex)
			{
				AnalyticsHelper.Instance.SendException(typeof(HospitalCodeVoucherCardFragment), "Issuing hospital ticket failed", ex, false);
				NavigationManager.ShowErrorModal();
			}
			finally
			{
				NavigationManager.HideLoaderModal();
			}
		}
        
		public override void OnCardShow()
		{
			base.OnCardShow();
			// The fields exist only after OnCreateView has run. The card can be shown or hidden
			// before that, which the null check allows.
			if (_editDOBInput != null)
			{
				_editDOBInput.RequestFocus();
				ShowKeyboard(_editDOBInput);
				// The hint is announced so a screen reader user hears what the focused field
				// expects.
				_editDOBInput.AnnounceForAccessibility(_editDOBInput.Hint);
			}
		}

		public override void OnCardHide()
		{
			base.OnCardHide();
			if (_editDOBInput != null)
			{
				HideKeyboard(_editDOBInput);
			}
		}
	}
}
