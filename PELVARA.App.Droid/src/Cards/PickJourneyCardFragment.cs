/*
 * Provides the journey-planner card, where the user picks from and to points, a time, a direction
 * and traffic types, and then browses a paged list of journeys. The card holds a
 * JourneySearchModel; edits from dialogs and search cards are written into that model. The card
 * listens to events from the model and from JourneyHelper to run new searches and to update the
 * list, the spinner, the messages and the map. Listeners are registered in OnStart and removed in
 * OnStop or OnCardPop, while click handlers are attached in OnCardShow and detached in OnCardHide.
 * A scroll listener keeps the date label in step with the topmost row and asks for more results
 * when the list reaches its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Fragments.Common;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Models;
using PELVARA.App.Droid.Modals;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Utilities;
using AndroidX.Fragment.App;
using static PELVARA.App.Portable.Utilities.AnalyticsConstants;

namespace PELVARA.App.Droid.Cards
{
    public class PickJourneyCardFragment : BaseCardFragment, Portable.Utilities.IContentChangedListeners
    {
        /// <summary>
        /// Stays hidden until a search succeeds or the model already holds journeys when the view
        /// is built.
        /// </summary>
        private RecyclerView _journeysList;
        private JourneyListAdapter _adapter;
        /// <summary>
        /// The journey drawn on the map after an earliest-journey search; OnCardShow draws it again
        /// when the card reappears.
        /// </summary>
        public Journey CompleteJourney { get; set; }
        private JourneySearchModel _model;
        private FromToSelector _fromToSelector;
        /// <summary>
        /// A pending from or to point given to the constructor. OnCardShow applies it once and then
        /// clears it, so a later show does not apply it again.
        /// </summary>
        private JourneyPoint _destinationPoint;
        private StandardButton _favouriteButton;
        private Button _timeButton;
        /// <summary>
        /// A pending favorite given to the constructor, applied once and then cleared in the same
        /// way as the pending point.
        /// </summary>
        private Favorite _submittedFavorite;
        /// <summary>
        /// Says whether the pending point becomes the model's To or From.
        /// </summary>
        private SearchResponseType _searchType;
        private CategoryButton _trafficButton;
        private ProgressBar _activityIndicator;
        private TextView _messageLabel;
        private TextView _journeyDateLabel;
        private TextView _timeButtonTitle;
        private View _spacerView;
        /// <summary>
        /// Gate for paging. LoadMoreResults does nothing while this is true. It is set on view
        /// creation, on a new search, on a failure and on an empty result. It is cleared when an
        /// earliest-journey search starts or when the model already has journeys.
        /// </summary>
        private bool _blockMoreSearch;
        private RefreshButton _refreshButton;

        public enum SearchResponseType
        {
            ToPoint,
            FromPoint
        }

        /// <summary>
        /// Sets the card's fixed presentation: its title, its tab, not movable and shown maximized.
        /// </summary>
        public PickJourneyCardFragment()
        {
            Title = Strings.PickjourneycardDeparturesHeader;
            PreferredTab = Tab.Travel;
            IsMovable = false;
            IsMaximized = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor, then stores the pending values for OnCardShow
        /// to use.
        /// </summary>
        public PickJourneyCardFragment(JourneyPoint initialTargetPoint = null, SearchResponseType searchType = SearchResponseType.ToPoint, Favorite submittedFavorite = null) : this()
        {
            _destinationPoint = initialTargetPoint;
            _submittedFavorite = submittedFavorite;
            _searchType = searchType;
        }

        /// <summary>
        /// Relies on OnCreate having already made _model, because the adapter and the journeys
        /// check below read it. The fragment lifecycle runs OnCreate before OnCreateView.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Paging starts blocked and is reopened below only if the model already has results.
            _blockMoreSearch = true;

            var view = inflater.Inflate(Resource.Layout.PickJourneyCardFragment, container, false);

            _spacerView = view.FindViewById<View>(Resource.Id.empty_journeyplan_spacer);

            _journeysList = view.FindViewById<RecyclerView>(Resource.Id.pickJourneyCardFragmentRecyclerView);
            var layoutParams = _journeysList.LayoutParameters;
            // Sizes the list to the screen height minus the card top, so it fills the space below
            // the card header.
            layoutParams.Height = Resources.DisplayMetrics.HeightPixels - Configurations.CardTopHeight;
            _journeysList.LayoutParameters = layoutParams;

            _adapter = new JourneyListAdapter(_model.SearchDate);
            _adapter.JourneyClickedEventHandler += OnClickItem;
            _journeysList.SetAdapter(_adapter);

            var layoutManager = new LinearLayoutManager(Context);
            _journeysList.SetLayoutManager(layoutManager);
            _journeysList.AddOnScrollListener(new JourneyListScrollListener(this, layoutManager));
            // Hidden until results exist, so the spacer view shows in its place.
            _journeysList.Visibility = ViewStates.Gone;

            _activityIndicator = view.FindViewById<ProgressBar>(Resource.Id.pickJourneyCardFragmentActivityIndicator);
            // A model that kept results from an earlier view shows them at once, with paging
            // enabled and no spacer.
            if (_model.Journeys.Any())
            {
                _blockMoreSearch = false;
                _journeysList.Visibility = ViewStates.Visible;
                _spacerView.Visibility = ViewStates.Gone;
            }

            _fromToSelector = view.FindViewById<FromToSelector>(Resource.Id.fromToSelector);
            _trafficButton = view.FindViewById<CategoryButton>(Resource.Id.trafficButton);
            _trafficButton.Text = Strings.PickJourneycardTraffictypeButton;

            _timeButton = view.FindViewById<Button>(Resource.Id.timeButton);
            _timeButtonTitle = view.FindViewById<TextView>(Resource.Id.timeButtonTitle);

            _favouriteButton = view.FindViewById<StandardButton>(Resource.Id.favoriteButton);

            _messageLabel = view.FindViewById<TextView>(Resource.Id.messageLabel);

            // The refresh button belongs to the navigation bar and is not part of this layout,
            // which is why its handler is detached in OnCardHide.
            _refreshButton = NavigationManager.GetRefreshButton();
            HideMessageLabel();
            _journeyDateLabel = view.FindViewById<TextView>(Resource.Id.journey_date_lbl);
            return view;
        }



        public override void OnStart()
        {
            base.OnStart();
            RegisterContentChangedListeners();
        }

        /// <summary>
        /// Click handlers attached here are detached in OnCardHide. Showing the card twice without
        /// a hide between would attach them twice.
        /// </summary>
        public override void OnCardShow()
        {
            base.OnCardShow();

            SetScreenAnalytics(Screen.JourneyPlanner, Class.SimpleName);

            _favouriteButton.ContentDescription = Strings.accessibilitySaveFavorite;
            _favouriteButton.Text = Strings.PickjourneycardSavefavoritejouneyButton;

            _journeysList.ImportantForAccessibility = ImportantForAccessibility.Auto;

            _trafficButton.Click += TrafficButtonClick;
            _fromToSelector.SwapClicked += SwapClick;
            _fromToSelector.ToClicked += ToClick;
            _fromToSelector.FromClicked += FromClick;
            _timeButton.Click += TimeButtonClick;
            _favouriteButton.Click += HeartButtonClick;
            _refreshButton.Click += HandleRefreshClickedEvent;

            // At most one of the three branches runs. A pending point wins over a pending
            // favorite. Only when neither is pending does this method refresh the selector and
            // buttons directly.
            if (_destinationPoint != null)
            {
                if (_searchType == SearchResponseType.ToPoint)
                    _model.To = _destinationPoint;
                else
                    _model.From = _destinationPoint;
                _destinationPoint = null;
            }
            else if (_submittedFavorite != null)
            {
                _model.UpdateModel(_submittedFavorite);
                _submittedFavorite = null;
            }
            else
            {

                UpdateUIAsync().FireAndForgetSafeAsync(typeof(PickJourneyCardFragment));
            }

            if (CompleteJourney != null)
            {
                RealtimeMapHelper.Instance.UpdateMapAsync(CompleteJourney, NavigationManager.GetTokenForMapUpdate()).FireAndForgetSafeAsync(typeof(PickJourneyCardFragment));
            }

            // Only the card on top enables refresh. If its timer ran out while the app was in the
            // background, the button is enabled straight away through EnableImmediately.
            if (NavigationManager.CurrentCard == this)
            {
                var startTimerIfNeeded = _refreshButton.TimerExpiredWhenAppNotActive;
                if (startTimerIfNeeded)
                {
                    _refreshButton.EnableImmediately();
                }
                else if (!_refreshButton.Enabled)
                {
                    _refreshButton.Enabled = true;
                }
            }

            // Refills the adapter from whatever results the model holds now.
            UpdateResult();
        }

        private void FromClick(object sender, EventArgs e)
        {
            var searchCardFragment = new SearchStopPointCardFragment(false);
            // Request code 1 marks the from end, and ToClick uses 0 for the to end.
            searchCardFragment.SetTargetFragment(this, 1);
            NavigationManager.Show(searchCardFragment, true);
        }

        private void ToClick(object sender, EventArgs e)
        {
            var searchCardFragment = new SearchStopPointCardFragment(false);
            searchCardFragment.SetTargetFragment(this, 0);
            NavigationManager.Show(searchCardFragment, true);
        }

        private void TrafficButtonClick(object sender, EventArgs e)
        {
            var trafficTypeItemModels = new List<TrafficTypeItemModel>();
            foreach (var trafficType in _model.AvailableTrafficTypes)
            {
                // Makes one dialog item for each available traffic type, pre-checked when its Id
                // is already in the model's selection.
                trafficTypeItemModels.Add(new TrafficTypeItemModel(trafficType.Name, trafficType.Id, trafficType.GetTrafficTypeDrawableId(), _model.SelectedTrafficTypeIds.Contains(trafficType.Id)));
            }
            var trafficTypeActionDialog = new TrafficTypeActionDialog(Strings.TraffictypemodalChoosetraffictypeHeader, trafficTypeItemModels.ToArray());
            trafficTypeActionDialog.OnConfirm += TrafficTypeCallback;
            trafficTypeActionDialog.Show(FragmentManager, "TravelTypeActionModal");
        }

        private void TrafficTypeCallback(object sender, CustomEventArgs.TrafficTypeEventArgs e)
        {
            // The dialog's selection replaces the model's set completely, with no merging.
            _model.SelectedTrafficTypeIds = e.SelectedTrafficTypeIds;
        }

        private async void HeartButtonClick(object sender, EventArgs e) =>
            await SaveFavorite();

        private void TimeButtonClick(object sender, EventArgs e)
        {
            // The dialog opens with the model's current direction and search date. Its result goes
            // back through SetDateTimeDirection.
            var dateTimeDialogFragment = new DateTimePickerDialogFragment(_model.Direction, _model.SearchDate, false);
            dateTimeDialogFragment.ConfirmSelectionEventHandler += OnSetDateTimeDirection;
            dateTimeDialogFragment.Show(FragmentManager, nameof(DateTimePickerDialogFragment));
        }
        private void OnSetDateTimeDirection(object sender, DateTimeAndDirectionEventArgs e) => _model.SetDateTimeDirection(e.DateTime, e.Direction);

        /// <summary>
        /// Posts the point names to the main thread and then awaits the button refresh, which does
        /// its own lookup of stored favorites.
        /// </summary>
        private async Task UpdateUIAsync()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _fromToSelector.FromText = _model.From.Name;
                _fromToSelector.ToText = _model.To.Name;
            });
            await UpdateButtonsAsync();
        }

        public override void OnStop()
        {
            base.OnStop();
            UnregisterContentChangedListeners();
        }

        /// <summary>
        /// Any exception while detaching is reported with the list of view fields that are null,
        /// not thrown, so hiding the card never fails.
        /// </summary>
        public override void OnCardHide()
        {
            try
            {
                base.OnCardHide();
                _journeysList.ImportantForAccessibility = ImportantForAccessibility.No;

                _trafficButton.Click -= TrafficButtonClick;
                _fromToSelector.SwapClicked -= SwapClick;
                _fromToSelector.ToClicked -= ToClick;
                _fromToSelector.FromClicked -= FromClick;
                _timeButton.Click -= TimeButtonClick;
                _favouriteButton.Click -= HeartButtonClick;
                _refreshButton.Click -= HandleRefreshClickedEvent;


            }
            catch (Exception exception)
            {
                var nullObjects = new List<string>();
                if (_journeysList == null) nullObjects.Add(nameof(_journeysList));
                if (_trafficButton == null) nullObjects.Add(nameof(_trafficButton));
                if (_fromToSelector == null) nullObjects.Add(nameof(_fromToSelector));
                if (_timeButton == null) nullObjects.Add(nameof(_timeButton));
                if (_favouriteButton == null) nullObjects.Add(nameof(_favouriteButton));
                if (_refreshButton == null) nullObjects.Add(nameof(_refreshButton));

                Portable.Helpers.AnalyticsHelper.Instance.SendException(typeof(PickJourneyCardFragment),
                    $"Could not do OnCardHide(). {string.Join(", ", nullObjects)} is null",
                    exception, false);
            }
        }

        /// <summary>
        /// Called from the scroll listener on a pool thread, so the gate is read outside the main
        /// thread.
        /// </summary>
        public async Task LoadMoreResults()
        {
            if (!_blockMoreSearch)
            {
                await PerformMoreSearch();
            }
        }

        void HideMessageLabel()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _messageLabel.Visibility = ViewStates.Gone;
            });

        }

        /// <summary>
        /// The new message is written only if the label already holds text or
        /// overridePreviousMessage is true. The single bar evaluates both sides.
        /// </summary>
        private void ShowMessageLabel(string message, bool overridePreviousMessage = false)
        {
            if (!string.IsNullOrEmpty(_messageLabel.Text) | overridePreviousMessage)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    _messageLabel.Text = message;
                    _messageLabel.Visibility = ViewStates.Visible;
                });
            }
        }

        private void SetSpinnerVisibility(bool visible) =>
            MainThread.BeginInvokeOnMainThread(() =>
                _activityIndicator.Visibility = visible ? ViewStates.Visible : ViewStates.Gone);

        /// <summary>
        /// Shows the spinner for the call to SearchMoreAsync and always hides it afterwards, even
        /// when the call throws. The outcome arrives through OnSuccess or OnFailed.
        /// </summary>
        private async Task PerformMoreSearch()
        {
            try
            {
                HideMessageLabel();
                SetSpinnerVisibility(true);
                await JourneyHelper.Instance.SearchMoreAsync(_model);
            }
            catch (Exception) { throw; }
            finally { SetSpinnerVisibility(false); }
        }

        /// <summary>
        /// Resets the view to an empty state before searching. The spinner and spacer are shown,
        /// paging is blocked, the adapter is cleared and the list is hidden. The date label then
        /// shows the search date until results exist.
        /// </summary>
        private async Task PerformNewSearchAsync()
        {
            try
            {
                SetSpinnerVisibility(true);
                _spacerView.Visibility = ViewStates.Visible;
                _blockMoreSearch = true;
                _adapter.Clear();
                HideMessageLabel();
                _journeysList.Visibility = ViewStates.Gone;
                _journeyDateLabel.Text = _model.SearchDate.ToTodayTomorrowOrDateString();
                await JourneyHelper.Instance.SearchNewAsync(_model);
                if (_model.Journeys.Any())
                {
                    // Once results exist, the label shows the first journey's departure date,
                    // which can be later than the search date.
                    _journeyDateLabel.Text = _model.Journeys.First().DepartureDateTime.ToTodayTomorrowOrDateString();
                }
            }
            catch (Exception)
            {
                // On failure the spacer is hidden again before the exception moves on to
                // FireAndForgetSafeAsync.
                _spacerView.Visibility = ViewStates.Gone;
                throw;
            }
            finally
            {
                SetSpinnerVisibility(false);
                // Refresh comes back on only while this card is on top, whether the search worked
                // or not.
                _refreshButton.Enabled = NavigationManager.CurrentCard == this;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Keeps an existing model when OnCreate runs again on the same instance, so its search
            // state and results survive.
            _model ??= new JourneySearchModel(true);

            UpdateAvailableTrafficTypes();
        }

        public void ReceiveFromPoint(JourneyPoint newFromPoint)
        {
            _model.From = newFromPoint;
            UpdateUIAsync().FireAndForgetSafeAsync(typeof(PickJourneyCardFragment));
        }

        public void ReceiveToPoint(JourneyPoint newToPoint)
        {
            _model.To = newToPoint;
            UpdateUIAsync().FireAndForgetSafeAsync(typeof(PickJourneyCardFragment));
        }

        /// <summary>
        /// Called by the scroll listener. A negative index, such as the -1 given for an empty list,
        /// is ignored.
        /// </summary>
        public void ReceiveNewFirstVisibleItem(int firstVisibleItem, int scrollPos)
        {
            if (firstVisibleItem > -1)
            {
                var journey = _adapter.GetJourney(firstVisibleItem);

                // Near the top of the list, the label keeps the search date while the first
                // journey departs on a later day. For example, with a search for today and a first
                // journey tomorrow, an offset of 100 shows today and an offset of 200 shows
                // tomorrow.
                if (firstVisibleItem == 0 && journey.DepartureDateTime.Date > _model.SearchDate.Date && scrollPos < 140)
                    _journeyDateLabel.Text = _model.SearchDate.ToTodayTomorrowOrDateString();
                else
                    _journeyDateLabel.Text = journey.DepartureDateTime.ToTodayTomorrowOrDateString();
            }
        }

        /// <summary>
        /// Opens the favorite card with the stored favorite that matches the current search, or
        /// with a new one built from the model if none is stored.
        /// </summary>
        private async Task SaveFavorite()
        {
            var favorite = await FavoriteHelper.Instance.GetStoredFavoriteAsync(_model.ToFavorite());
            var card = new FavoriteJourneySearchCardFragment(favorite ?? _model.ToFavorite());

            NavigationManager.Show(card);
        }

        /// <summary>
        /// Swapping is skipped when both ends have the same Id. Otherwise the labels are swapped
        /// directly, the model's points are switched and refresh is turned off.
        /// </summary>
        private void SwapClick(object sender, EventArgs e)
        {
            if (_model.From.Id == _model.To.Id) return;

            var temp = _fromToSelector.FromText;
            _fromToSelector.FromText = _fromToSelector.ToText;
            _fromToSelector.ToText = temp;

            _model.SwitchJourneyPoints();

            _refreshButton.Enabled = false;
        }

        public async void OnClickItem(object sender, Journey journey)
        {
            NavigationManager.Show(new JourneyDescriptionCardFragment(journey, true));
        }

        /// <summary>
        /// Hands the adapter a copy of the current results along with the search date used for its
        /// date handling.
        /// </summary>
        private void UpdateResult()
        {
            _adapter.UpdateJourneys(_model.Journeys.ToList(), _model.SearchDate);
        }

        /// <summary>
        /// Listens to the shared TrafficTypeHelper and JourneyHelper instances and to the model.
        /// UnregisterContentChangedListeners must remove exactly this set.
        /// </summary>
        public void RegisterContentChangedListeners()
        {
            TrafficTypeHelper.Instance.ContentUpdatedEventHandler += OnTrafficTypesUpdated;
            _model.SearchParametersUpdated += OnSearchParametersUpdated;
            _model.NewSearchRequested += OnNewSearchNeeded;
            _model.ResultUpdated += OnResultUpdated;
            JourneyHelper.Instance.JourneySearchSearchingEventHandler += OnSearching;
            JourneyHelper.Instance.JourneySearchSuccessEventHandler += OnSuccess;
            JourneyHelper.Instance.JourneySearchFailedEventHandler += OnFailed;
        }

        public override void OnCardPop()
        {
            base.OnCardPop();

            UnregisterContentChangedListeners();
        }

        public override void UnregisterContentChangedListeners()
        {
            TrafficTypeHelper.Instance.ContentUpdatedEventHandler -= OnTrafficTypesUpdated;
            _model.SearchParametersUpdated -= OnSearchParametersUpdated;
            _model.ResultUpdated -= OnResultUpdated;
            _model.NewSearchRequested -= OnNewSearchNeeded;
            JourneyHelper.Instance.JourneySearchSearchingEventHandler -= OnSearching;
            JourneyHelper.Instance.JourneySearchSuccessEventHandler -= OnSuccess;
            JourneyHelper.Instance.JourneySearchFailedEventHandler -= OnFailed;
        }

        /// <summary>
        /// Starts a new search only when the model needs a position and reports that a new search
        /// is needed.
        /// </summary>
        private void OnLocationUpdated(object sender, EventArgs e)
        {
            if (_model.IsPositionRequired && _model.NewSearchNeeded)
            {
                PerformNewSearchAsync().FireAndForgetSafeAsync(typeof(PickJourneyCardFragment));
            }
        }

        /// <summary>
        /// Runs on the main thread because the model may raise this event from another thread.
        /// </summary>
        private void OnResultUpdated(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _adapter.UpdateJourneys(_model.Journeys, _model.SearchDate);
                _spacerView.Visibility = ViewStates.Gone;
            });
        }

        private void OnNewSearchNeeded(object sender, EventArgs e)
        {
            PerformNewSearchAsync().FireAndForgetSafeAsync(typeof(PickJourneyCardFragment));
        }

        /// <summary>
        /// Uses the same check as OnLocationUpdated before searching again.
        /// </summary>
        private void OnLocationAvailabilityChanged(object sender, EventArgs e)
        {
            if (_model.IsPositionRequired && _model.NewSearchNeeded)
            {
                PerformNewSearchAsync().FireAndForgetSafeAsync(typeof(PickJourneyCardFragment));
            }
        }

        private async void OnSearchParametersUpdated(object sender, EventArgs e)
        {
            await UpdateUIAsync();
        }

        /// <summary>
        /// Looks up a stored favorite for the current search first, then updates the time texts and
        /// the favourite button on the main thread. The button is hidden when that search is
        /// already saved.
        /// </summary>
        private async Task UpdateButtonsAsync()
        {
            var favourite = await FavoriteHelper.Instance.GetStoredFavoriteAsync(_model.ToFavorite());

            MainThread.BeginInvokeOnMainThread(() =>
            {
                _timeButtonTitle.Text = _model.GetDirection();
                _timeButton.Text = _model.GetTimeButtonText();

                if (favourite != null)
                {
                    _favouriteButton.Visibility = ViewStates.Gone;
                }
                else
                {
                    _favouriteButton.Visibility = ViewStates.Visible;
                    _favouriteButton.IconResource = Resource.Drawable.ic_favorite_24dp_transparent_primary_0_100;
                }
            });
        }

        private void OnTrafficTypesUpdated(object sender, EventArgs e)
        {
            UpdateAvailableTrafficTypes();
        }

        /// <summary>
        /// Copies the traffic types for journey search from the shared helper into the model. It
        /// runs on create and whenever the helper reports new content.
        /// </summary>
        private void UpdateAvailableTrafficTypes()
        {
            _model.AvailableTrafficTypes = TrafficTypeHelper.Instance.GetTrafficTypesForJourneySearch();
        }

        /// <summary>
        /// Clears the map and journey, hides the spinner and shows a message. A failure while
        /// paging shows a fixed later-trips message, and any other failure shows the error's own
        /// text. Both cases block further paging.
        /// </summary>
        private async void OnFailed(object sender, JourneySearchFailedEventArgs e)
        {
            Log.Debug("SEARCH", "Failed");
            await NavigationManager.ClearMapAndJourneyAsync(true);
            SetSpinnerVisibility(false);
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (e.SearchType == JourneySearchType.ForMoreResults)
                {
                    ShowMessageLabel(Strings.errorLoadingLaterTrips);
                    _blockMoreSearch = true;
                }
                else
                {
                    ShowMessageLabel(e.Error.Message);
                    _blockMoreSearch = true;
                }
            });
        }

        /// <summary>
        /// UpdateInterfaceState refreshes the list first. Only an earliest-journey search that
        /// fetched journeys then loads the important journey and draws it on the map, using a token
        /// from NavigationManager. Errors in that step are reported and not thrown.
        /// </summary>
        private async void OnSuccess(object sender, JourneySearchSuccessEventArgs e)
        {
            Log.Debug("SEARCH", "Success");
            UpdateInterfaceState(e);
            HideMessageLabel();
            MainThread.BeginInvokeOnMainThread(() =>
            {

            });
            if (e.FetchedJourneys > 0)
            {
                var ct = NavigationManager.GetTokenForMapUpdate();
                if (e.SearchType == JourneySearchType.ForEarliestJourney)
                {
                    try
                    {
                        CompleteJourney = await JourneyHelper.Instance.GetImportantJourneyAsync(_model);
                        await RealtimeMapHelper.Instance.UpdateMapAsync(CompleteJourney, ct);
                    }
                    catch (Exception ex)
                    {
                        Portable.Helpers.AnalyticsHelper.Instance.SendException(typeof(PickJourneyCardFragment), "Unexpected error occured while retrieving result from method: OnSuccsess", ex, false);
                    }
                }
            }
            else
            {
                ShowMessageLabel(Strings.errorNoJourneyFound);
            }
        }

        /// <summary>
        /// Refresh takes the same path as a new search requested by the model.
        /// </summary>
        public void HandleRefreshClickedEvent(object sender, EventArgs args)
        {
            OnNewSearchNeeded(null, null);
        }

        /// <summary>
        /// On the main thread, shows the list and hides the spinner and spacer. If no journeys were
        /// fetched, paging is blocked and the message depends on the search type: no journey found
        /// for an earliest search, or no later trips for paging.
        /// </summary>
        private void UpdateInterfaceState(JourneySearchSuccessEventArgs journeySearchSuccessEventArgs)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SetSpinnerVisibility(false);
                _journeysList.Visibility = ViewStates.Visible;
                _spacerView.Visibility = ViewStates.Gone;

                if (journeySearchSuccessEventArgs.FetchedJourneys > 0)
                {
                    UpdateResult();
                }
                else
                {
                    _blockMoreSearch = true;
                    if (journeySearchSuccessEventArgs.SearchType == JourneySearchType.ForEarliestJourney)
                    {
                        ShowMessageLabel(Strings.errorNoJourneyFound);
                    }
                    else
                    {
                        ShowMessageLabel(Strings.errorNoLaterTripsFound);
                    }
                }
            });
        }

        /// <summary>
        /// A new earliest-journey search reopens paging. Other search types leave the gate
        /// unchanged.
        /// </summary>
        private void OnSearching(object sender, JourneySearchType e)
        {
            Log.Debug("SEARCH", "Searching");
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (e == JourneySearchType.ForEarliestJourney)
                {
                    _blockMoreSearch = false;
                }
            });
        }
    }

    /// <summary>
    /// Reports scroll changes to the owning card and asks it for more results when the list can
    /// scroll no further down.
    /// </summary>
    class JourneyListScrollListener : RecyclerView.OnScrollListener
    {
        PickJourneyCardFragment _owner;
        LinearLayoutManager _layoutManager;

        /// <summary>
        /// Starts at -1, so the first scroll always reports the topmost row.
        /// </summary>
        int _topmostJourneyIndex;

        public JourneyListScrollListener(PickJourneyCardFragment owner, LinearLayoutManager layoutManager)
        {
            _owner = owner;

            _topmostJourneyIndex = -1;
            _layoutManager = layoutManager;
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            var firstVisibleItem = _layoutManager.FindFirstVisibleItemPosition();
            int scrollPos = recyclerView.ComputeVerticalScrollOffset();

            // Reports when the top row changes. While row 0 is on top and the offset is below 300,
            // it reports on every scroll so the 140 threshold in ReceiveNewFirstVisibleItem can
            // take effect.
            if (firstVisibleItem != _topmostJourneyIndex || (firstVisibleItem == 0 && scrollPos < 300))
            {
                _owner.ReceiveNewFirstVisibleItem(firstVisibleItem, scrollPos);
                _topmostJourneyIndex = firstVisibleItem;
            }

            // At the bottom of the list with real movement, more results are requested on a pool
            // thread. A call with dy of 0, such as from a layout pass, does not trigger paging.
            if (!recyclerView.CanScrollVertically(1) && dy != 0)
            {
                Task.Run(async () =>
                {
                    await _owner.LoadMoreResults();
                });
            }
        }
    }
}
