/*
 * Lists used tickets and opens a details card for a tapped ticket. A button asks the backend to
 * save the transaction history. Each time the card is shown, tickets are synced in the background
 * and the adapter then reloads its used tickets.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;
using System.Threading.Tasks;

namespace PELVARA.App.Droid.Cards
{
    public class UsedTicketsCardFragment : BaseCardFragment
    {
        TicketReceiptAdapter _adapter;
        StandardButton _receiptButton;

        public UsedTicketsCardFragment()
        {
            Title = Strings.TransactionhistorycardUsedticketHeader;
            IsMovable = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.usedtickets, container, false);

            string text;
            _receiptButton = view.FindViewById<StandardButton>(Resource.Id.btn_savetransactions);
            _receiptButton.Text = Strings.TransactionhistorycardSavetransactionsButton;
            _receiptButton.Click += SendTransactions;

            var rv = view.FindViewById<RecyclerView>(Resource.Id.recycle_view);
            // The number 365 fills the placeholder in the localized description text.
            text = view.FindViewById<TextView>(Resource.Id.text_receipt_description).Text =
                            string.Format(Strings.TransactionhistorycardTransactiondescriptionText, 365);

            // The adapter is kept in a field because OnCardShow later tells it to reload.
            rv.SetAdapter(_adapter = new TicketReceiptAdapter());
            var layoutManager = new LinearLayoutManager(Context);
            rv.SetLayoutManager(layoutManager);
            rv.AddItemDecoration(new DividerItemDecoration(rv.Context, layoutManager.Orientation));

            _adapter.OnTicketReceiptClicked += OnTicketReceiptClicked;

            return view;
        }

        void OnTicketReceiptClicked(object sender, TicketClickedEventArgs args)
        {
            NavigationManager.Show(new TicketInfoCardFragment(args.Ticket));
        }

        async void SendTransactions(object sender, EventArgs e)
        {
            // Without a user, only a login-required message is shown and nothing is sent.
            if (BellaUserHelper.Instance.Exists())
            {
                // The button is disabled while saving. Both catches handle their exception, so it
                // is re-enabled after success and after either failure.
                _receiptButton.Enabled = false;
                try
                {
                    await BellaTicketHelper.SaveTransactions();
                }
                catch (BackendErrorException)
                {
                    // Backend errors get the service-call message. Any other exception gets the
                    // generic title and is also reported to analytics.
                    NavigationManager.ShowErrorModal(Strings.errorServiceCallFailedMessage);
                }
                catch (Exception ex)
                {
                    NavigationManager.ShowErrorModal(Strings.showErrorTitle);
                    AnalyticsHelper.Instance.SendException(typeof(TicketInfoCardFragment), "An unexpected error occured when trying to retrieve ticket receipt",
                        ex, false, "SendTransactions");
                }
                _receiptButton.Enabled = true;
            }
            else
            {
                NavigationManager.ShowMessageModal(Strings.SavereceiptmodalLoginrequiredHeader, Strings.SavereceiptmodalLoginrequiredText);
            }
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(AnalyticsConstants.Screen.UsedTickets, Class.SimpleName);
            // The sync runs off the UI thread, and the adapter reloads only after the sync has
            // finished.
            Task.Run(async () =>
            {
                await BellaTicketHelper.Instance.SyncTicketsAsync(false);
                _adapter.LoadUsedTickets();
            });
        }
    }
}
