/*
 * Shows the user's tickets in a horizontal carousel that snaps one page at a time, with a
 * buy-ticket button below it. OnCreateView builds the adapter that OnResume and OnPause then use,
 * so the view must exist before the first resume. While the tab is resumed, it listens to
 * BellaTicketHelper content updates and runs the adapter's timers. Updates, expiries and OnShow
 * all reload the list through LoadTickets on the main thread. Activation goes through a confirm
 * modal, a loader and a scroll to the activated ticket. A ShowTicket request that arrives while
 * the tab is hidden is stored and replayed on the next resume.
 */
using Android.Views;
using Microsoft.AppCenter.Analytics;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Droid.Framework.Tabs;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO;
using XamarinRadioButton = AndroidX.AppCompat.Widget.AppCompatRadioButton;
using BellaProduct = PELVARA.Bob.DTO.BellaProduct;

namespace PELVARA.App.Droid.Tabs
{
    public class TicketTabFragment : BaseTabFragment
    {
        /// <summary>
        /// True only between OnResume and OnPause. ShowTicket reads it to choose between scrolling
        /// now and deferring.
        /// </summary>
        private bool _tabShowing = false;
        /// <summary>
        /// Holds the ticket id waiting to be shown, with -1 meaning none. OnResume replays only
        /// values above zero.
        /// </summary>
        private int _ticketIdToShow = -1;
        private AndroidX.RecyclerView.Widget.RecyclerView _ticketsRecyclerView;
        private TicketCarouselRecyclerAdapter _ticketsAdapter;
        private AndroidX.RecyclerView.Widget.LinearLayoutManager _ticketsLayoutManager;
        private CheckoutButton _buyTicketButton;

        public override void OnResume()
        {
            base.OnResume();
            _tabShowing = true;
            // Paired with the removal in OnPause, so the handler is attached once per resume and
            // never fires while the tab is paused.
            BellaTicketHelper.Instance.ContentUpdatedEventHandler += OnTicketsUpdated;
            _ticketsAdapter.ActivateTimers();
            LoadTickets();
            if (_ticketIdToShow > 0)
            {
                ShowTicket(_ticketIdToShow);
            }
        }

        public override void OnPause()
        {
            // The flag is cleared first, so any ShowTicket call from here on stores the id instead
            // of scrolling.
            _tabShowing = false;
            base.OnPause();
            BellaTicketHelper.Instance.ContentUpdatedEventHandler -= OnTicketsUpdated;
            _ticketsAdapter.ClearTimers();
        }

        private void OnBuyTicketClick(object sender, EventArgs e)
        {
            NavigationManager.Show(new Cards.TicketStartCardFragment(), true, false);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_tab_tickets, container, false);

            //Tickets
            _ticketsRecyclerView = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.tab_ticket_tickets_recycler_view_tickets);
            // The list is read synchronously here, so the carousel has content before the first
            // asynchronous reload.
            var tickets = BellaTicketHelper.Instance.GetAllActiveAndOwned();
            _ticketsAdapter = new TicketCarouselRecyclerAdapter(tickets);
            _ticketsRecyclerView.SetAdapter(_ticketsAdapter);

            _ticketsLayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(Context, AndroidX.RecyclerView.Widget.LinearLayoutManager.Horizontal, false);
            _ticketsRecyclerView.SetLayoutManager(_ticketsLayoutManager);

            // PagerSnapHelper settles the horizontal list on one ticket per swipe.
            var snapHelper = new AndroidX.RecyclerView.Widget.PagerSnapHelper();
            snapHelper.AttachToRecyclerView(_ticketsRecyclerView);

            _ticketsRecyclerView.AddItemDecoration(new LinePagerIndicatorDecoration());
            _ticketsAdapter.ActivateTicketClickedEventHandler += OnActivateTicketClicked;
            _ticketsAdapter.TicketInfoClickedEventHandler += OnTicketInfoClicked;
            _ticketsAdapter.SendTicketClickedEventHandler += OnSendTicketClicked;
            // Expiry is routed to the same reload as content updates.
            _ticketsAdapter.TicketExpiredEventHandler += OnTicketsUpdated;

            // Buy ticket
            _buyTicketButton = view.FindViewById<CheckoutButton>(Resource.Id.tab_ticket_buy_ticket_button);
            _buyTicketButton.Click += OnBuyTicketClick;

            _buyTicketButton.Text = Strings.TickettabBuyticketButton;

            // This is only set on SDK levels above 22. It makes a screen reader visit the buy
            // button before the ticket carousel.
            if ((int)Android.OS.Build.VERSION.SdkInt > 22)
                _buyTicketButton.AccessibilityTraversalBefore = _ticketsRecyclerView.Id;

            return view;
        }

        public override void OnShow()
        {
            // Starts a sync and reloads from the helper right away, without waiting for the sync.
            BellaTicketHelper.Instance.RequestSync(false);
            LoadTickets();
            base.OnShow();
        }

        private void OnActivateTicketClicked(object sender, TicketClickedEventArgs e)
        {
            var ticket = e.Ticket;
            // ActivationValidity is read as seconds. For example, 5400 becomes a TimeSpan of 1 h
            // 30 min for the first-use description.
            var activationValidity = new TimeSpan(0, 0, ticket.ActivationValidity);

            var messageContent = "";
            var messageTitle = "";

            // First-use tickets describe how long they stay valid once activated. Other start
            // modes show the local date and time when validity ends.
            if (ticket.ActivationStartMode == BellaProduct.ActivationStartMode.FirstUse)
            {
                messageTitle = Strings.ActivateticketmodalActivateticketHeader;
                messageContent = string.Format(Strings.ActivateticketmodalDescriptionText, activationValidity.ToLongMinOrHours());
            }
            else
            {
                messageContent = string.Format(Strings.ActivateticketmodalActivateMessage, ticket.ValidToWithStartMode().ToLocalDateWithTime());
                messageTitle = Strings.ActivateticketmodalActivateHeader;
            }

            // The confirm callback awaits activation. All error handling and the loader live
            // inside ActivateTicketAsync.
            NavigationManager.ShowConfirmModal(
                messageTitle, messageContent,
                async (s, a) =>
                {
                   await ActivateTicketAsync(ticket.Id);
                }, null);
        }

        /// <summary>
        /// Wraps activation in a loader modal. On success, it scrolls the carousel to the ticket.
        /// On failure, it shows an activation-failed message. Network failures and unknown errors
        /// get the generic service message, and unknown errors are also sent to analytics.
        /// </summary>
        private async Task ActivateTicketAsync(int ticketId)
        {
            NavigationManager.ShowLoaderModal(Strings.SharedActivateticketButton, "");
            try
            {
                // ConfigureAwait(false) can continue off the UI thread, so the scroll below is
                // posted back to the main thread.
                await BellaTicketHelper.Instance.ActivateTicketAsync(ticketId).ConfigureAwait(false);
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    ShowTicket(ticketId);
                });
            }
            catch (ServiceCallFailedException)
            {
                NavigationManager.ShowMessageModal(
                    Strings.errorActivationFailedHeader,
                    Strings.errorServiceCallFailedMessage, null);
            }
            catch (BackendErrorException bex)
            {
                // Backend errors show the server's own message text instead of the generic one.
                NavigationManager.ShowMessageModal(
                    Strings.errorActivationFailedHeader,
                    bex.Error.Message, null);
            }
            catch (Exception ex)
            {
                AnalyticsHelper.Instance.SendException(typeof(TicketTabFragment), "Unknown error occured Activating ticket", ex, true, nameof(ActivateTicketAsync));
                NavigationManager.ShowMessageModal(
                    Strings.errorActivationFailedHeader,
                    Strings.errorServiceCallFailedMessage, null);
            }
            finally
            {
                // The loader is hidden on every path, including failures.
                NavigationManager.HideLoaderModal();
            }
        }

        private void OnTicketInfoClicked(object sender, TicketClickedEventArgs e)
        {
            NavigationManager.Show(new Cards.TicketInfoCardFragment(e.Ticket), false, false);
        }

        private void OnSendTicketClicked(object sender, TicketClickedEventArgs e)
        {
            NavigationManager.Show(new Cards.SendTicketCardFragment(e.Ticket), false, false);
        }

        private void OnTicketsUpdated(object sender, EventArgs e)
        {
            // Posts the reload to the main thread.
            MainThread.BeginInvokeOnMainThread(LoadTickets);
        }

        private void LoadTickets()
        {
             // Assigns the helper's current list to the adapter on the main thread, so callers on
             // any thread can use this.
             MainThread.BeginInvokeOnMainThread(() => 
             {
                var tickets = BellaTicketHelper.Instance.GetAllActiveAndOwned();
                _ticketsAdapter.Tickets = tickets;
             });
        }

        /// <summary>
        /// While the tab is showing, finds the ticket's position and scrolls there. For example,
        /// with ticket ids [12, 7, 30], ShowTicket(7) finds index 1 and scrolls to the second page.
        /// An id not in the list scrolls nowhere, and the pending id is cleared in both cases.
        /// </summary>
        public void ShowTicket(int ticketId)
        {
            if (_tabShowing)
            {
                var index = _ticketsAdapter.Tickets.ToList().FindIndex(a => a.Id == ticketId);
                if (index >= 0)
                {
                    // The screen reader is interrupted with the ticket and traveller description
                    // before the scroll happens.
                    NavigationManager.InterruptAndAnnounce(
                        string.Format(Strings.accessibilityShowingViewForTicket, _ticketsAdapter.Tickets[index].GetTicketAndTravellerInfoForScreenReader())
                    );
                    _ticketsLayoutManager.ScrollToPosition(index);
                }
                _ticketIdToShow = -1;
            }
            else
            {
                // The id is kept for OnResume, and a later call overwrites an earlier pending id.
                _ticketIdToShow = ticketId;
            }
        }
    }
}
