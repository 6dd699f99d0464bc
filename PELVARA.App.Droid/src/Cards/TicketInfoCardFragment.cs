/*
 * Shows one ticket's details: a header with the category name and icon, a list built from the
 * ticket by TicketInfoRecyclerAdapter, and a save-receipt button for tickets that allow it. The
 * card must be created with the ticket constructor, because the parameterless one leaves _ticket
 * null and OnCreateView reads it. Saving a receipt first checks ownership. The button stays
 * disabled while BellaTicketHelper saves, failures are reported through modals, and the button is
 * then re-enabled on the main thread.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Framework.Views.Static;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Utilities;
using ListFragment = AndroidX.Fragment.App.ListFragment;
using Exception = System.Exception;
using MainThread = Microsoft.Maui.ApplicationModel.MainThread;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Cards
{
    public class TicketInfoCardFragment : BaseCardFragment
    {
        BellaTicket _ticket;
        private RecyclerView _ticketInfoRecyclerView;
        StandardButton _saveReceiptButton;

        public TicketInfoCardFragment()
        {
            Title = Strings.TicketinfocardTicketinfoHeader;
            IsMovable = false;
        }

        public TicketInfoCardFragment(BellaTicket usedTicket) : this()
        {
            _ticket = usedTicket;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.card_ticket_info, container, false);

            _saveReceiptButton = view.FindViewById<StandardButton>(Resource.Id.saveReceiptButton);
            // Tickets that cannot save a receipt get no click handler, and their button is removed
            // from the layout.
            if (_ticket.CanSaveReceipt)
            {
                _saveReceiptButton.Click += OnSaveReceiptButtonClick;
                _saveReceiptButton.Text = Strings.TicketinfocardSavereceiptButton;
            }
            else
            {
                _saveReceiptButton.Visibility = ViewStates.Gone;
            }

            _ticketInfoRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.ticketInfoList);
            _ticketInfoRecyclerView.SetAdapter(new TicketInfoRecyclerAdapter(_ticket));

            _ticketInfoRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            _ticketInfoRecyclerView.NestedScrollingEnabled = false;
            var ticketIcon = view.FindViewById<IconHeader>(Resource.Id.ticket_header);
            var iconLabel = ticketIcon.FindViewById<TextView>(Resource.Id.header_text);
            var iconView = ticketIcon.FindViewById<ImageView>(Resource.Id.header_image);
            iconLabel.Text = _ticket.ProductCategory.Name;

            iconView.SetImageResource(_ticket.ProductCategory.IconId.ToTicketIconResource());

            // A blacklisted ticket hides the icon and replaces the category name set above with
            // the locked-ticket text.
            if (_ticket.IsBlacklisted)
            {
                iconView.Visibility = ViewStates.Gone;
                iconLabel.Text = Strings.TicketinfoLockedticketinformationText;
            }

            return view;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(AnalyticsConstants.Screen.ticketInfo, Class.SimpleName);
        }

        private async void OnSaveReceiptButtonClick(object sender, EventArgs e)
        {
            // Checking Enabled ignores taps while an earlier save is still running.
            if (_saveReceiptButton.Enabled)
            {
                // When the user is not the original owner, an explanatory modal is shown and no
                // save is attempted.
                if (!_ticket.UserHasOriginalOwnership())
                {
                    NavigationManager.ShowMessageModal(Strings.ReceiptnotretrievedmodalReceiptnotRetrivedHeader, Strings.ReceiptnotretrievedmodalTicketsentText, null);
                    return;
                }

                _saveReceiptButton.Enabled = false;

                try
                {
                    // Because of ConfigureAwait(false), the code after this await may run off the
                    // main thread, which is why the re-enable below is posted to it.
                    await BellaTicketHelper.SaveTransactions(_ticket).ConfigureAwait(false);
                }
                catch (BackendErrorException)
                {
                    // Backend errors show the service-call message, while any other error shows
                    // the generic title and is also sent to analytics.
                    NavigationManager.ShowErrorModal(Strings.errorServiceCallFailedMessage);
                }
                catch (Exception ex)
                {
                    NavigationManager.ShowErrorModal(Strings.showErrorTitle);
                    AnalyticsHelper.Instance.SendException(GetType(), "An unexpected error occured when trying to retrieve ticket receipt", ex, false);
                }

                // Runs after success and after either handled failure, so the button is usable
                // again in every case.
                MainThread.BeginInvokeOnMainThread(() => _saveReceiptButton.Enabled = true);
            }
        }
    }
}
