/*
 * A card that transfers the held ticket to another customer identified by phone number. Edits to
 * the number field mark it invalid and stop a one-second debounce timer; when an edit finishes the
 * timer restarts, and once it elapses the number is verified remotely, with each new check
 * cancelling the one before. That validity drives whether the send button is enabled. The field
 * can also be filled from the contact picker, through the main activity's number-picked event,
 * which is subscribed when the view is created and dropped when the card closes. Sending asks for
 * confirmation, transfers, then syncs tickets and reports the outcome.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using Microsoft.Maui.ApplicationModel;

using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;

using Xamarin.Android.Net;

using static PELVARA.Bob.DTO.Ticket.TransferTicketResponse;

using AlertDialog = Android.App.AlertDialog;

namespace PELVARA.App.Droid.Cards {
    public class SendTicketCardFragment : BaseCardFragment {
        private readonly BellaTicket _ticket;
        private TextView _descLabel;
        private TextView _inputLabel;
        private EditText _recipientPhoneNumberField;
        private StandardButton _contactsButton;
        private CheckoutButton _sendTicketButton;

        private bool _phoneNumberValid;
        /// <summary>
        /// The setter posts the button update to the main thread because it is also set from the
        /// timer's Elapsed handler, which System.Timers.Timer raises on a thread-pool thread.
        /// </summary>
        private bool PhoneNumberValid {
            get => _phoneNumberValid;
            set
            {
                _phoneNumberValid = value;
                MainThread.BeginInvokeOnMainThread(() => _sendTicketButton.Enabled = _phoneNumberValid);
            }
        }
        private System.Timers.Timer _validationTimer;

        private void OnPhoneNumberChanged(object sender, TextChangedEventArgs e) {
            PhoneNumberValid = false;
            // Stopping the timer here stops a pending validation of older text from firing while
            // the user is still typing.
            _validationTimer.Stop();
        }

        /// <summary>
        /// Start after Stop counts the full interval again, and AutoReset is off, so there is one
        /// elapse per pause. For example, keys typed 300 ms apart never let 1000 ms pass, so
        /// validation runs one second after the last key.
        /// </summary>
        private void OnAfterPhoneNumberChanged(object sender, AfterTextChangedEventArgs e) => _validationTimer.Start();

        private CancellationTokenSource _cancellationSource = new();

        public SendTicketCardFragment(BellaTicket ticket) : base() {
            _ticket = ticket;
            Title = Strings.SendticketcardSendticketHeader;
            IsMovable = false;

            // Enabled = true starts the countdown at construction, so a first validation runs one
            // second later even if nothing is typed.
            _validationTimer = new System.Timers.Timer() { Interval = 1000, AutoReset = false, Enabled = true };
            _validationTimer.Elapsed += OnTimerFinished;
        }

        private async void OnTimerFinished(object sender, System.Timers.ElapsedEventArgs e) {
            await ValidatePhoneNumber();
        }

        private async Task ValidatePhoneNumber() {
            // Cancelling the previous source signals any check still running for earlier text
            // before a fresh token is made for this one.
            _cancellationSource.Cancel();
            _cancellationSource = new CancellationTokenSource();
            var ct = _cancellationSource.Token;
            try
            {
                // When the check throws ServiceCallFailedException, the current validity is left
                // as it is. Any other exception, including a cancellation, goes to the bare catch
                // and marks the number invalid.
                PhoneNumberValid = await InputValidation.VerifyPhoneNumber(_recipientPhoneNumberField.Text, ct);
            }
            catch (ServiceCallFailedException) { }
            catch
            {
                // Writing only when the value is true avoids posting a redundant button update.
                if (PhoneNumberValid)
                {
                    PhoneNumberValid = false;
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var rootView = inflater.Inflate(Resource.Layout.fragment_card_sendticket, container, false);
            _descLabel = rootView.FindViewById<TextView>(Resource.Id.cardSendTicketDescLabel);
            _inputLabel = rootView.FindViewById<TextView>(Resource.Id.cardTicketSendInputLabel);
            _recipientPhoneNumberField = rootView.FindViewById<EditText>(Resource.Id.cardTicketSendTextfield);
            _sendTicketButton = rootView.FindViewById<CheckoutButton>(Resource.Id.cardSendTicketSendButton);
            _contactsButton = rootView.FindViewById<StandardButton>(Resource.Id.cardSendTicketContactsButton);

            // The button starts out matching the current validity, which is false until a check
            // succeeds.
            _sendTicketButton.Enabled = PhoneNumberValid;
            _sendTicketButton.Click += OnSendTicketClick;
            _sendTicketButton.Text = Strings.SharedOkButton;
            _contactsButton.Click += OnContactsButtonClick;
            _recipientPhoneNumberField.TextChanged += OnPhoneNumberChanged;
            _recipientPhoneNumberField.AfterTextChanged += OnAfterPhoneNumberChanged;

            _descLabel.Text = Strings.SendticketcardSendticketdescriptionText;
            _inputLabel.Text = Strings.SendticketcardPhonenumberHeader;

            ((MainActivity)Platform.CurrentActivity).NumberPickedEventHandler += OnNumberPicked;

            return rootView;
        }

        /// <summary>
        /// Removing the handler that OnCreateView added keeps the activity from writing picked
        /// numbers into a card that has been closed.
        /// </summary>
        public override void OnCardClose() {
            base.OnCardClose();
            ((MainActivity)Platform.CurrentActivity).NumberPickedEventHandler -= OnNumberPicked;
        }

        private void OnNumberPicked(object sender, string e) {
            // Setting Text raises the field's change events, so a picked number goes through the
            // same debounce and validation as a typed one.
            MainThread.BeginInvokeOnMainThread(() => _recipientPhoneNumberField.Text = e);
        }

        private void OnSendTicketClick(object sender, EventArgs e) {
            // Only the confirmation callback performs the transfer, so closing the modal without
            // confirming sends nothing.
            NavigationManager.ShowSendTicketModal(_recipientPhoneNumberField.Text, OnSendConfirmed);
        }

        private async void OnContactsButtonClick(object sender, EventArgs e)
        {
            try
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    var status = await CheckContactsPermission();
                    if (status == PermissionStatus.Granted)
                        OpenContacts();
                    else
                    {
                        NavigationManager.ShowMessageModal("Otillräckliga rättigheter", "Du behöver ge appen behörighet för åtkomst till kontaktlista för att kunna använda denna funktion");
                    }
                });

            }
            catch (System.Exception exc)
            {
                AnalyticsHelper.Instance.SendException(typeof(SendTicketCardFragment), "Could not open contacts", exc, false);
            }
        }

		private static async Task<PermissionStatus> CheckContactsPermission()
		{
            var status = await Permissions.CheckStatusAsync<Permissions.ContactsRead>();
            // Permission is requested only when it is not already granted. The status from the
            // request decides whether the picker opens.
            return status == PermissionStatus.Granted ? status : await Permissions.RequestAsync<Permissions.ContactsRead>();
		}

        private static void OpenContacts()
        {
            Intent intent = new(Intent.ActionPick, ContactsContract.CommonDataKinds.Phone.ContentUri);
            // The pick result is delivered to the current activity under this request code, not to
            // this fragment.
            Platform.CurrentActivity.StartActivityForResult(intent, CustomApplication.ReturnChosenContactNumberRequestCode);
        }

        private async void OnSendConfirmed(object sender, EventArgs e) {
            NavigationManager.ShowLoaderModal(Strings.SendticketmodalSendingticketHeader);

            try {
                var response = await BellaTicketHelper.Instance.TransferTicketAsync(_ticket.Id, _recipientPhoneNumberField.Text);
                if (response.Result) {
                    try {
                        await BellaTicketHelper.Instance.SyncTicketsAsync(true);
                    }
                    catch
                    {
                        // If the ticket sync fails after a successful transfer, the local cache is
                        // updated from the ticket id and the receiving customer so that the
                        // transfer still shows.
                        BellaTicketHelper.Instance.UpdateLocalTicketCacheIfSendTicketFailed(_ticket.Id, response.ReceivingCustomerId);
                    }
                    // All navigation is popped before the success message so that the message is
                    // shown on a cleared stack.
                    NavigationManager.PopAll();
                    NavigationManager.ShowMessageModal(Strings.TicketsentmodalTicketsentHeader, Strings.TicketsentmodalTicketsentText);

                } else {
                    // The wait is given in minutes and converted to seconds for formatting. For
                    // example, 90 minutes becomes 5400 seconds. A null result is shown as an empty
                    // string.
                    NavigationManager.ShowMessageModal(
                        Strings.TicketnotsentmodalTicketnotsentHeader, 
                        string.Format(
                            Strings.TicketnotsentmodalTimespantoshortText, 
                            ((double)(response.CanBeTransferredInMinutes * 60)).SecondsToHoursOrMinutes() ?? ""));
                }
            }
            catch (BackendErrorException ex) {
                // Backend errors show the server's own message. Any other failure shows a generic
                // error and is reported to analytics.
                NavigationManager.ShowMessageModal(Strings.TicketnotsentmodalTicketnotsentHeader, ex.Error.Message);
            }
            catch (System.Exception ex) {
                NavigationManager.ShowErrorModal(Strings.errorUnknown);
                AnalyticsHelper.Instance.SendException(typeof(SendTicketCardFragment), "Send ticket had an unexpected crash", ex, false);
            }
        }
    }
}
