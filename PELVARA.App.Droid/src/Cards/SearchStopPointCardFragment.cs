/*
 * A card for searching stop points and, depending on mode, using the chosen point. Typed text is
 * stored in _model.Query. The model's NeedSearchEventHandler makes OnNeedSearch run the helper
 * search, and its DefaultLoadedEventHandler refreshes the list; both push _model.Result to the
 * adapter on the main thread. Listeners and text-box handlers are attached in OnCardShow and
 * removed in OnCardHide. A picked point that is not a favorite is saved, then either returned to a
 * PickJourneyCardFragment target as its to or from point, opened as stop info in stops-only mode,
 * or used as the destination of a new journey card.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Utilities;
using TextView = Android.Widget.TextView;

namespace PELVARA.App.Droid.Cards
{
    public class SearchStopPointCardFragment : BaseCardFragment,
        IContentChangedListeners
    {
        private StopPointSearchModel _model;
        private IStopPointHelper _helper;
        private RecyclerView _stopsList;
        private LocationEntryRecyclerAdapter _adapter;
        private TextView _searchTextBox;
        /// <summary>
        /// Copied into the model in OnCreate and again on every show.
        /// </summary>
        private bool _stopsOnly;

        public SearchStopPointCardFragment(bool stopsOnly = false)
        {
            Title = stopsOnly
                        ? Strings.SearchStopPointCardStopsHeader
                        : Strings.SearchStopPointCardJourneyHeader;

            IsMovable = false;
            PreferredTab = Portable.Business.Enums.Tab.Travel;
            _stopsOnly = stopsOnly;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Model and helper are created in OnCreate. UnregisterContentChangedListeners
            // null-checks both, so it does nothing for one that was never created.
            _model = new StopPointSearchModel();
            _helper = new StopPointHelper();
            _model.StopsOnly = _stopsOnly;
        }

        public override View OnCreateView(LayoutInflater inflater,
                                          ViewGroup container,
                                          Bundle savedInstanceState)
        {
            var view = inflater.Inflate(
                Resource.Layout.card_search_stop_point,
                container,
                false);

            _stopsList = view.FindViewById<RecyclerView>(
                Resource.Id.stopsList);

            // The adapter reports taps through OnClickItem with the position and the point.
            _stopsList.SetAdapter(_adapter = new LocationEntryRecyclerAdapter(OnClickItem));

            _stopsList.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));

            return view;
        }

        private void Search_text_TextChanged(object sender, TextChangedEventArgs e)
        {
            _model.Query = e.Text.ToString();
        }

        private void Search_text_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                //when they still press done, click the first item.
                OnDone();
            }
        }

        /// <summary>
        /// Done picks the first result; with an empty list nothing happens.
        /// </summary>
        public void OnDone()
        {
            if (_adapter.ItemCount > 0)
                OnClickItem(0, _adapter.GetItemAt(0));
        }
        
        public void OnClickItem(int position, JourneyPoint point)
        {
            // ignore favorites
            if (point.Type != JourneyPointType.Favorite)
            {
                // Saving is fire-and-forget, so the navigation below does not wait for it.
                _model.SavePointAsync(point).FireAndForgetSafeAsync(typeof(SearchStopPointCardFragment));
            }

            // check whether we are in to or from mode
            if (TargetFragment != null && !_model.StopsOnly)
            {
                // The target is cast to PickJourneyCardFragment, and its CompleteJourney is
                // cleared before an endpoint changes. Request code 0 sets the to point and 1 sets
                // the from point; any other code sets neither but still pops.
                var pickJourney = (PickJourneyCardFragment)TargetFragment;
                pickJourney.CompleteJourney = null;

                // to mode
                if (TargetRequestCode == 0)
                    pickJourney.ReceiveToPoint(point);

                // from mode
                else if (TargetRequestCode == 1)
                    pickJourney.ReceiveFromPoint(point);

                NavigationManager.Pop();
            }
            else if (_model.StopsOnly)
            {
                NavigationManager.Show(new StopPointInfoCardFragment(point));
            }
            else 
            {
                // With no target and outside stops-only mode, a new journey card opens with the
                // point as its to point.
                NavigationManager.Show(new PickJourneyCardFragment(point, PickJourneyCardFragment.SearchResponseType.ToPoint));
            }
        }

        public override void OnCardShow()
        {
            SetScreenAnalytics(AnalyticsConstants.Screen.SeachStop,
                               Class.SimpleName);

            // Listeners are attached before DefaultResultAsync starts, so an event raised by that
            // call already reaches OnDefaultResultsLoaded.
            RegisterContentChangedListeners();

            _model.StopsOnly = _stopsOnly;
            _model.DefaultResultAsync().FireAndForgetSafeAsync(typeof(SearchStopPointCardFragment));
            NavigationManager.ClearMapAndJourneyAsync(true, true).FireAndForgetSafeAsync(typeof(SearchStopPointCardFragment));

            // The text box is looked up and its handlers attached on every show; OnCardHide
            // removes them so they are not stacked.
            _searchTextBox = (TextView)View.FindViewById(Resource.Id.Search_Text);
            _searchTextBox.ContentDescription = Strings.SearchStopPoints;
            _searchTextBox.EditorAction += Search_text_EditorAction;
            _searchTextBox.TextChanged += Search_text_TextChanged;
            _searchTextBox.ContentDescription = Strings.SharedChoosesearchstopButton;
            base.OnCardShow();

            _searchTextBox.RequestFocus();

            ShowKeyboard(_searchTextBox, 200);
        }

        public override void OnCardHide()
        {
            base.OnCardHide();

            UnregisterContentChangedListeners();

            if (_searchTextBox != null)
            {
                // Handler removal and hiding the keyboard are posted to the main thread.
                Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
                {
                    _searchTextBox.EditorAction -= Search_text_EditorAction;
                    _searchTextBox.TextChanged -= Search_text_TextChanged;
                    HideKeyboard(_searchTextBox);
                });
            }
        }

        private void Listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            NavigationManager.Show(new PickJourneyCardFragment());
        }

        private void UpdateResult()
        {
            // Posted to the main thread because UpdateResult can be reached after an await in
            // OnNeedSearch, and Android views must be updated on the UI thread.
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
            {
                _adapter.UpdateLocationEntries(_model.Result);
            });
        }

        public void RegisterContentChangedListeners()
        {
            _model.DefaultLoadedEventHandler += OnDefaultResultsLoaded;
            _model.NeedSearchEventHandler += OnNeedSearch;
            _helper.JourneySearchSearching += OnSearching;
            _helper.JourneySearchFailed += OnFailed;
        }

        private void OnFailed(object sender, StopPointSearchFailedEventArgs e)
        {
        }

        private void OnSearching(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Searches with the model's current state, then refreshes the list from _model.Result.
        /// </summary>
        private async void OnNeedSearch(object sender, EventArgs e)
        {
            await _helper.SearchForStopPointsAsync(_model);
            UpdateResult();
        }

        private void OnDefaultResultsLoaded(object sender, EventArgs e)
        {
            UpdateResult();
        }


        public override void UnregisterContentChangedListeners()
        {
            if (_model != null)
            {
                _model.DefaultLoadedEventHandler -= OnDefaultResultsLoaded;
                _model.NeedSearchEventHandler -= OnNeedSearch;
            }

            if (_helper != null)
            {
                _helper.JourneySearchSearching -= OnSearching;
                _helper.JourneySearchFailed -= OnFailed;
            }
        }
    }
}
