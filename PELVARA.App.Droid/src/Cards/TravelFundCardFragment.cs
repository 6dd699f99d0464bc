/*
 * Lets a registered user top up the travel fund. A model holds the amount and the payment method,
 * and its update event refreshes the input styling, the pay button and the method button together.
 * Typing in the amount field feeds the model. The payment method comes from a dialog and is saved
 * as a preference that preselects it next time. Paying checks the amount and then hands the model
 * to the Swish or Nets payment flow.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Models;
using PELVARA.App.Droid.Modals;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Utilities;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Cards
{
    public class TravelFundCardFragment : BaseCardFragment
    {
        CategoryButton _paymentMethodButton;
        PayButton _payButton;
        EditText _currentValueEditBox;
        FillTravelFundModel _fillTravelFundModel;
        TextView _valueFieldTitleLabel;
        TextView _paymentMethodLabel;
        TextView _creditValueLabel;

        public TravelFundCardFragment()
        {
            Title = Strings.TravelfundscardHeader;
            IsMovable = false;
        }

        void OnFillTravelFundModelUpdated(object sender, EventArgs e)
        {
            UpdateInputUI();
            UpdatePayButton();
            UpdatePayMethodButton();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The model starts from the balance as read at view creation, and the credit label
            // below shows that same snapshot.
            _fillTravelFundModel = new FillTravelFundModel(TravelFundHelper.Instance.TravelFundBalance);
            // Subscribing before any model property is set here lets the later assignments refresh
            // the UI through this handler.
            _fillTravelFundModel.ModelUpdatedEventHandler += OnFillTravelFundModelUpdated;

            var view = inflater.Inflate(Resource.Layout.fill_travelfund, container, false);

            view.FindViewById<TextView>(Resource.Id.txt_label_travelfund_description).Text = Strings.TravelfundscardDescription;
            var tvCredit = view.FindViewById<TextView>(Resource.Id.txt_label_travelfund_disclaimer);
            tvCredit.Text = Strings.TravelfundscardDisclamer;
            tvCredit.ContentDescription = Strings.accessibilityTravelfundscardDisclamer;
            view.FindViewById<TextView>(Resource.Id.txt_label_paymentdisclaimer).Text = Strings.TravelfundsULcarddisclamer;
            view.FindViewById<TextView>(Resource.Id.txt_label_currentCredit).Text = Strings.SharedTravelfundsLabel;

            _paymentMethodLabel = view.FindViewById<TextView>(Resource.Id.text_label_paymentmethod);
            _paymentMethodLabel.Text = Strings.BuyticketcardPaymentmethodLabel;
            _paymentMethodButton = view.FindViewById<CategoryButton>(Resource.Id.btn_paymentmethod);
            _paymentMethodButton.Text = Strings.SharedChoosepaymethodButton;
            _paymentMethodButton.ContentDescription = Strings.SharedPaymentmethodLabel + ": " + Strings.SharedChoosepaymethodButton;
            _paymentMethodButton.IconHidden = true;
            _paymentMethodButton.Click += PaymentMethodButtonClick;

            _creditValueLabel = view.FindViewById<TextView>(Resource.Id.txt_label_credits);
            _creditValueLabel.Text = TravelFundHelper.Instance.TravelFundBalance.ToString();


            _valueFieldTitleLabel = view.FindViewById<TextView>(Resource.Id.text_tariffZoneNumber);
            _valueFieldTitleLabel.Text = string.Format(Strings.TravelfundsLabel, Constants.Instance.TravelFundLoadLimitMin, Constants.Instance.TravelFundLoadLimitMax);
            _valueFieldTitleLabel.ContentDescription = string.Format(Strings.accessibilityTravelfundsLabel, Constants.Instance.TravelFundLoadLimitMin, Constants.Instance.TravelFundLoadLimitMax);

            _payButton = view.FindViewById<PayButton>(Resource.Id.btn_buyTravelfundCredit);
            _payButton.ButtonText = Strings.BuyticketcardPayButton;

            _currentValueEditBox = view.FindViewById<EditText>(Resource.Id.value_number_edit_text);
            // The minimum is written before TextChanged is subscribed, so OnValueChanged does not
            // run for this initial text.
            _currentValueEditBox.Text = Constants.Instance.TravelFundLoadLimitMin.ToString();
            _currentValueEditBox.TextChanged += OnValueChanged;

            UpdatePayButton();

            _payButton.Click += OnPayButtonClick;
            // Restores the last method the user chose, stored under the key that
            // PaymentMethodCallback writes. When nothing is stored, 0 is cast to Paymethod.
            _fillTravelFundModel.SelectedPaymentMethod = (Paymethod)CustomApplication.GetIntPreference("preferredPaymentTravelfund", 0);
            return view;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            // Without a user, the card is flagged and a modal offers account creation. Cancelling
            // pops this card instead.
            if (!BellaUserHelper.Instance.Exists())
            {
                NavigationManager.FlagCurrentCard();
                var confirmDialog = new ModalMessageDialog(
                        Strings.NoaccountmodalNoaccountHeader,
                        Strings.NoaccountmodalNoaccounttravelfundText,
                        false
                    );
                confirmDialog.OnConfirm += (s, e) => NavigationManager.Show(new CreateAccountCardFragment());
                confirmDialog.OnCancel += (s, e) => NavigationManager.Pop(new CloseCardEventArgs(false));
                confirmDialog.Show(Activity.SupportFragmentManager, "ConfirmDialog");
            }
        }

        async void OnPayButtonClick(object sender, EventArgs e)
        {
            if (_fillTravelFundModel.ValidFillAmount)
            {
                // Disabled for the length of the payment call so repeated taps cannot start a
                // second payment.
                _payButton.Enabled = false;

                if (!_fillTravelFundModel.IsBuyStateValid)
                    return;

                // Each payment attempt gets a new unique reference.
                _fillTravelFundModel.Reference = Guid.NewGuid().ToString();

                // Only Swish and Nets start a payment. Any other selected method falls through,
                // and the button is re-enabled without paying.
                switch (_fillTravelFundModel.SelectedPaymentMethod)
                {
                    case Paymethod.mobile_Swish:
                        await AndroidPaymentHelper.Instance.FillTravelFundWithSwish(_fillTravelFundModel);
                        break;
                    case Paymethod.payment_NewNets:
                        await AndroidPaymentHelper.Instance.FillTravelFundWithNets(_fillTravelFundModel);
                        break;
                }

                _payButton.Enabled = true;
            }
            else
            {
                //input is not correct
                NavigationManager.ShowMessageModal(Strings.SharedBadInputHeader, Strings.TravelFundBadInputMessage);
            }

        }

        void PaymentMethodButtonClick(object sender, EventArgs e)
        {
            // The dialog offers exactly these two methods, in this order.
            var paymentMethodActions = new System.Collections.Generic.List<PaymentMethodItemModel>
            {
                PaymentMethodItemModel.PaymethodToModel(Paymethod.payment_NewNets),
                PaymentMethodItemModel.PaymethodToModel(Paymethod.mobile_Swish),
            };

            var paymentMethodDialog = new PaymentMethodActionDialog(
                Strings.ChoosepaymentmethodChoosepaymentmethodHeader,
                paymentMethodActions.ToArray(),
                true
            );
            paymentMethodDialog.OnDone += PaymentMethodCallback;
            paymentMethodDialog.Show(FragmentManager, "PaymentMethodActionModal");
        }

        void PaymentMethodCallback(object sender, PaymentMethodEventArgs e)
        {
            _fillTravelFundModel.SelectedPaymentMethod = e.SelectedPaymethod;
            // Persisted so the next OnCreateView preselects this method.
            CustomApplication.SetIntPreference("preferredPaymentTravelfund", (int) e.SelectedPaymethod);
            UpdatePayMethodButton();
        }

        void UpdatePayMethodButton()
        {
            // The update is posted to the main thread so that this method can be called from any
            // thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var paymentMethod = PaymentMethodItemModel.PaymethodToModel(_fillTravelFundModel.SelectedPaymentMethod);
                // The icon hidden at creation is shown once a real method is chosen. No code here
                // hides it again.
                if (_fillTravelFundModel.SelectedPaymentMethod != Paymethod.None)
                    _paymentMethodButton.IconHidden = false;

                _paymentMethodButton.Text = paymentMethod.Label;
                _paymentMethodButton.ContentDescription = Strings.SharedPaymentmethodLabel + ": " + paymentMethod.Label;
                _paymentMethodButton.IconResource = paymentMethod.IconImageResource;
            });

        }

        void OnValueChanged(object sender, EventArgs e)
        {
            // Unparsable input leaves tv at 0. For example, "250" sets 250, while "abc", an empty
            // field or a number too large for int sets 0.
            int.TryParse(_currentValueEditBox.Text, out int tv);
            _fillTravelFundModel.FillAmount = tv;
        }

        void UpdateInputUI()
        {
            // Valid amounts get the normal field style, and invalid ones get the red background.
            if (_fillTravelFundModel.ValidFillAmount)
            {
                _valueFieldTitleLabel.SetTextColor(Resource.Color.primaryColor);
                _currentValueEditBox.SetBackgroundResource(Resource.Drawable.input_field);
            }
            else
            {
                _valueFieldTitleLabel.SetTextColor(Resource.Color.negativeColor);
                _currentValueEditBox.SetBackgroundResource(Resource.Drawable.input_field_red_selected);
            }
        }

        void UpdatePayButton()
        {
            // Enabling depends only on having a payment method. The amount is checked when the
            // button is clicked, not here.
            _payButton.Enabled = _fillTravelFundModel.HasPayMethod;
            _payButton.Price = _fillTravelFundModel.FinalFillAmount;
        }
    }
}
