/*
 * Shows a stop point card that lists upcoming departures, optionally narrowed to one line, and
 * refetches them on a timer while the card is visible. OnCardShow either reuses already-loaded
 * departures or fetches them. It then draws either the stop point or a line route on the map, and
 * subscribes to realtime updates for the listed lines. GetDeparturesAsync builds new lists off the
 * UI thread, swaps them into the shared fields on the main thread, and then UpdateOnMainThread
 * either creates the adapter or hands it the new list. Tapping a departure either opens a nested
 * card filtered to that line or, in filtered mode, selects it and redraws its route, and
 * OnCardHide detaches the click handler and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Utilities;
using Exception = System.Exception;
using Microsoft.Maui.ApplicationModel;
using MainThread = Microsoft.Maui.ApplicationModel.MainThread;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Cards
{
    public class StopPointInfoCardFragment : BaseCardFragment
    {
        private JourneyPoint _point;
        private RecyclerView _departureRecyclerView;
        private TextView _noOfDepartureAreas;
        private TextView _resultMessageLabel;
        /// <summary>
        /// Always replaced as a whole on the main thread rather than mutated, so the adapter and
        /// click handler read a complete list.
        /// </summary>
        private List<StopPointDepartureV4> _departures = new List<StopPointDepartureV4>();
        /// <summary>
        /// Built in step with _departures, one entry per listed departure, and passed to realtime
        /// map subscriptions.
        /// </summary>
        private List<LineWithDepartureDataModel> _linesForSubscribe = new List<LineWithDepartureDataModel>();
        private DepartureAdapter _adapter;
        private System.Timers.Timer _timer;
        /// <summary>
        /// When set, the card is in filtered mode: only departures of this line number are kept,
        /// taps select rows instead of opening a card, and the map shows a route instead of the
        /// stop point.
        /// </summary>
        private int? _lineFilter;
        /// <summary>
        /// Journey to start from in filtered mode; it is passed to the adapter and used by
        /// OnCardShow to choose which departure's route is drawn first.
        /// </summary>
        private int? _journeyNo;
        private ProgressBar _activityIndicator;

        public StopPointInfoCardFragment()
        {
            PreferredTab = Tab.Travel;
            Title = Strings.BusstopcardBusstopinformationHeader;
        }

        public StopPointInfoCardFragment(JourneyPoint point, int? lineFilter = null, int? journeyNo = null) : this ()
        {
            _point = point;

            // The journey number is kept only together with a line filter; without a filter,
            // journeyNo is ignored.
            if (lineFilter.HasValue)
            {
                _lineFilter = lineFilter;
                _journeyNo = journeyNo;
            }
        }

        /// <summary>
        /// Raised on a timer thread; the refetch is started without being awaited, and
        /// GetDeparturesAsync posts its own UI work to the main thread.
        /// </summary>
        void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            GetDeparturesAsync().FireAndForgetSafeAsync(typeof(StopPointInfoCardFragment));
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.card_stop_point_info, container, false);
            view.FindViewById<TextView>(Resource.Id.stop_point_name).Text = _point.Name;

            _resultMessageLabel = view.FindViewById<TextView>(Resource.Id.messageViewLabel);
            _activityIndicator = view.FindViewById<ProgressBar>(Resource.Id.activityIndicator);
            // Hidden until a fetch has decided whether there are any departures to show.
            ShowMessageLabel(false);

            var travelFromButton = view.FindViewById<StandardButton>(Resource.Id.travelFromButton);
            travelFromButton.Text = Strings.SharedTravelfromButton;
            travelFromButton.ContentDescription = $"{Strings.SharedTravelfromButton}: {_point.Name}";
            travelFromButton.Click += OnTravelFromClicked;

            var travelToButton = view.FindViewById<StandardButton>(Resource.Id.travelToButton);
            travelToButton.Text = Strings.SharedTraveltoButton;
            travelToButton.ContentDescription = $"{Strings.SharedTraveltoButton}: {_point.Name}";
            travelToButton.Click += OnTravelToClicked;

            var disturbanceText = view.FindViewById<TextView>(Resource.Id.disturbanceText);
            disturbanceText.Text = Strings.BusstopcardDisturbanceinformationText;
            disturbanceText.Visibility = Constants.Instance.IsSPICGeneralInfoEnabled ? ViewStates.Visible : ViewStates.Gone;

            _departureRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.departureRecyclerView);
            _departureRecyclerView.SetLayoutManager(new WrapContentLinearLayoutManager(Context));
            _departureRecyclerView.Clickable = _lineFilter.HasValue;

            if (_lineFilter.HasValue)
                container.AnnounceForAccessibility(string.Format(Strings.accessibilityStopPointLineFilter, _lineFilter));

            _noOfDepartureAreas = view.FindViewById<TextView>(Resource.Id.noOfDepartureAreas);
            // Invisible rather than Gone, so the view keeps its layout space until the area count
            // arrives from the first fetch.
            _noOfDepartureAreas.Visibility = ViewStates.Invisible;

            return view;
        }

        private void ShowMessageLabel(bool visible, string message = "")
        {
            if (visible)
            {
                _resultMessageLabel.Text = message;
                _resultMessageLabel.Visibility = ViewStates.Visible;
            }
            else
                _resultMessageLabel.Visibility = ViewStates.Gone;
        }

        private void OnTravelToClicked(object sender, EventArgs e)
        {
            var pickJourneyFragment = new PickJourneyCardFragment(_point, PickJourneyCardFragment.SearchResponseType.ToPoint);
            NavigationManager.Show(pickJourneyFragment, true);
        }

        private void OnTravelFromClicked(object sender, EventArgs e)
        {
            var pickJourneyFragment = new PickJourneyCardFragment(_point, PickJourneyCardFragment.SearchResponseType.FromPoint);
            NavigationManager.Show(pickJourneyFragment, true);
        }

        /// <summary>
        /// Rebuilds both lists from the backend and swaps them in on the main thread, so readers
        /// never see a list while it is being filled.
        /// </summary>
        async Task GetDeparturesAsync()
        {
            try
            {
                var departuresToShow = new List<StopPointDepartureV4>();
                var linesToSubscribe = new List<LineWithDepartureDataModel>();

                var point = await StopPointHelper.Instance.GetStopPointAsync(_point.Id);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // For example, a stop with 3 areas shows "3 " followed by the ports text.
                    _noOfDepartureAreas.Text = $"{point.Areas.Count} {Strings.BusstopcardPortsText}";
                    _noOfDepartureAreas.Visibility = ViewStates.Visible;
                });

                // Realtime time wins when present, so a 10:00 departure running at 10:07 sorts
                // after an on-time 10:05 departure.
                var departures = point.Departures.OrderBy(x => x.RealTimeDepartureDateTime ?? x.DepartureDateTime).ToList();

                foreach (var departure in departures)
                {
                    // In filtered mode, departures of every other line number are skipped.
                    if (_lineFilter.HasValue && departure.Line.LineNo != _lineFilter)
                        continue;

                    departuresToShow.Add(departure);
                    // Added in the same step as departuresToShow, so index i in both lists refers
                    // to the same departure.
                    linesToSubscribe.Add(new LineWithDepartureDataModel(departure.Line, departure.DepartureDateTime, departure.HasRealTimeDepartureDeviation, departure.RealTimeDepartureDateTime));
                }

                // Awaited so the swap is finished before UpdateResults reads the fields below.
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    _departures = departuresToShow;
                    _linesForSubscribe = linesToSubscribe;
                });
            }
            catch (Exception ex)
            {
                AnalyticsHelper.Instance.SendException(GetType(), "Unknown error occured when trying to get stop points", ex, false);
                NavigationManager.ShowErrorModal();
                // On failure the spinner stays visible and the previous list is kept until the
                // next timer tick.
                return;
            }

            // Reached only after a successful fetch; the spinner hide is posted before
            // UpdateOnMainThread, which is queued by UpdateResults.
            MainThread.BeginInvokeOnMainThread(() => _activityIndicator.Visibility = ViewStates.Gone);
            UpdateResults();
        }

        private void UpdateResults()
        {
            MainThread.BeginInvokeOnMainThread(UpdateOnMainThread);
        }

        private void OnDepartureClick(object sender, int position)
        {
            // The list is empty when no departures were returned.
            if (!_departures.Any())
                return;

            if (_lineFilter.HasValue)
            {
                // Tapping the row that is already selected does nothing, so the map is not
                // redrawn.
                if (_adapter.SelectedItemIndex == position)
                    return;

                // One token serves both the route drawing and the subscription started by this
                // tap.
                var ct = NavigationManager.GetTokenForMapUpdate();

                SelectItemAtPosition(position);

                if (_departures.Any())
                {
                    NavigationManager.DrawTrafficLineAsync((Portable.Business.Entities.Line)_departures[position].Line, _departures[position].Line.RouteLinkKey, _point.Id, ct).FireAndForgetSafeAsync(typeof(StopPointInfoCardFragment));
                }

                if (_linesForSubscribe.Any())
                    RealtimeMapHelper.Instance.SubscribeToLinesAsync(_linesForSubscribe, ct).FireAndForgetSafeAsync(typeof(StopPointInfoCardFragment));
            }
            else
            {
                // In unfiltered mode, a tap opens a new card of this type filtered to the tapped
                // line and journey; that card has its own fetch and timer.
                var departureFragment = new StopPointInfoCardFragment(_point, _departures[position].Line.LineNo, _departures[position].Line.JourneyNo);
                NavigationManager.Show(departureFragment, true);
            }
        }

        private void SelectItemAtPosition(int position)
        {
            // Deselect currently selected item
            for (var i = 0; i < _adapter.ItemCount; i++)
            {
                // Only rows currently laid out have a holder; off-screen positions return null and
                // are skipped.
                var holder = (DepartureViewHolder)_departureRecyclerView.FindViewHolderForAdapterPosition(i);
                holder?.SetSelected(false);
            }

            // Select new item
            var selectedHolder = (DepartureViewHolder)_departureRecyclerView.FindViewHolderForAdapterPosition(position);
            selectedHolder?.SetSelected(true);
            _adapter.SelectedItemIndex = position;
            // Null when the selected row has no bound holder. UpdateOnMainThread compares this
            // number with fresh data to see whether the selected journey is still listed.
            _adapter.SelectedItemJourneyNumber = selectedHolder?.JourneyNo;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            // One token is fetched per show and used for all map work started below.
            var ct = NavigationManager.GetTokenForMapUpdate();

            // On a second show this re-attaches the handler that OnCardHide removed; on the first
            // show there is no adapter yet.
            if (_adapter != null)
                _adapter.DepartureClickEventHandler += OnDepartureClick;

            _ = Task.Run(async () =>
              {
                  // Departures already loaded from an earlier show are reused and get a fresh
                  // adapter; otherwise the first fetch runs here.
                  if (_departures.Any())
                      SetUpAdapter();
                  else
                      await GetDeparturesAsync();

                  if (!_lineFilter.HasValue)
                      await NavigationManager.DrawStopPointAsync(_point, ct);
                  else
                  {
                      // Prefers the departure matching both the filtered line and journey, and
                      // falls back to the first listed departure.
                      var firstDep = _departures.Find(d => d.Line.LineNo == _lineFilter && d.Line.JourneyNo == _journeyNo);
                      if (firstDep != null)
                          await NavigationManager.DrawTrafficLineAsync((Portable.Business.Entities.Line)firstDep.Line, firstDep.Line.RouteLinkKey, _point.Id, ct);
                      else
                          await NavigationManager.DrawTrafficLineAsync((Portable.Business.Entities.Line)_departures[0].Line, _departures[0].Line.RouteLinkKey, _point.Id, ct);
                  }

                  if (_linesForSubscribe.Any())
                      RealtimeMapHelper.Instance.SubscribeToLinesAsync(_linesForSubscribe, ct).FireAndForgetSafeAsync(typeof(StopPointInfoCardFragment));
              });

            // A new timer is created on every show, and OnCardHide stops and disposes it.
            _timer = new System.Timers.Timer();
            // The setting is in seconds; for example, 30 gives an interval of 30000 ms.
            _timer.Interval = Constants.Instance.StopPointResyncIntervalSeconds * 1000;
            _timer.Elapsed += OnTimerElapsed;
            _timer.Start();
        }

        private void SetUpAdapter()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator.Visibility = ViewStates.Gone;
                _departureRecyclerView.SetAdapter(_adapter = new DepartureAdapter(Context, _departures, _journeyNo));
                // Removing before adding keeps exactly one subscription of OnDepartureClick on the
                // adapter.
                _adapter.DepartureClickEventHandler -= OnDepartureClick;
                _adapter.DepartureClickEventHandler += OnDepartureClick;
            });
        }

        public override void OnCardHide()
        {
            base.OnCardHide();

            if (_adapter != null)
                _adapter.DepartureClickEventHandler -= OnDepartureClick;

            // The timer is null if the card is hidden before it was ever shown.
            if (_timer != null)
            {
                _timer.Elapsed -= OnTimerElapsed;
                _timer.Stop();
                _timer.Dispose();
            }
        }

        private void UpdateOnMainThread()
        {
            if (!_departures.Any())
                ShowMessageLabel(true, Strings.BusstopcardNodeparturesText);
            else
                ShowMessageLabel(false);

            // The first completed fetch builds the adapter, but only while the fragment still has
            // a Context.
            if (_adapter == null && Context != null)
            {
                SetUpAdapter();
            }
            else
            {
                // If the selected journey is no longer listed, the map falls back to the first
                // departure's route and resubscribes. For example, if journey 412 was selected and
                // the new list holds 415 and 418, the route of 415 is drawn.
                if (_adapter?.SelectedItemJourneyNumber != null && _departures.Any() && !_departures.Select(x => x.Line.JourneyNo).Contains(_adapter?.SelectedItemJourneyNumber ?? 0))
                {
                    var ct = NavigationManager.GetTokenForMapUpdate();
                    NavigationManager.DrawTrafficLineAsync((Portable.Business.Entities.Line)_departures[0].Line, _departures[0].Line.RouteLinkKey, _point.Id, ct).FireAndForgetSafeAsync(typeof(StopPointInfoCardFragment));

                    if (_linesForSubscribe.Any())
                        RealtimeMapHelper.Instance.SubscribeToLinesAsync(_linesForSubscribe, ct).FireAndForgetSafeAsync(typeof(StopPointInfoCardFragment));
                }

                // Cached row views are dropped before the adapter gets the new list.
                _departureRecyclerView.GetRecycledViewPool().Clear();
                if (_adapter != null)
                    _adapter.Departures = _departures;
            }
        }

        private class WrapContentLinearLayoutManager : LinearLayoutManager
        {
            public WrapContentLinearLayoutManager(Context context) : base(context)
            { }

            public override void OnLayoutChildren(RecyclerView.Recycler recycler, RecyclerView.State state)
            {
                // An IndexOutOfBoundsException thrown during layout is sent to analytics and that
                // layout pass is abandoned instead of failing.
                try
                {
                    base.OnLayoutChildren(recycler, state);
                }
                catch (IndexOutOfBoundsException e)
                {
                    // https://issuetracker.google.com/issues/37009708
                    AnalyticsHelper.Instance.SendException(typeof(StopPointInfoCardFragment), "Caught index out of bound-exception bug in stop point recycler adapter", e, false);
                }
            }
        }
    }
}
