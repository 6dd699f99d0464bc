/*
 * Shows the details of one journey: from/to and time labels, rows of travel-means icons, one row
 * per route link, information messages and a floating buy button whose state follows the journey's
 * price and call-trip data. The constructor stores the journey, and OnCreateView fills the parts
 * that come straight from it. OnCardShow wires the activity's floater button and the navigation
 * refresh button, then FetchJourneyAndDraw reloads the journey by its key and redraws the changing
 * parts on the main thread. Both buttons sit outside this card's own layout, so their handlers are
 * attached on show and detached on hide. UpdateAvailabilityUI decides which warning header and
 * button state the journey gets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Framework.Views.Travel;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Droid.Utilities.Exceptions;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Cards
{
    public class JourneyDescriptionCardFragment : BaseCardFragment
    {
        /// <summary>
        /// Set by the constructor and replaced by each successful fetch in FetchJourneyAndDraw. It
        /// stays null when the parameterless constructor is used, and OnCreateView then stops
        /// early.
        /// </summary>
        private Journey _journey;
        private JourneyChooseTicketButton _floaterButton;
        private LinearLayout _noPriceWarning;
        private LinearLayout _callTripHeader;
        private LinearLayout _localServiceHeader;
        private LinearLayout _cancelledWarning;
        private LinearLayout _travelmeansRowLayout;
        private LinearLayout _elvJourneyDetail;
        private LinearLayout _journeyDetailWrapper;
        private LinearLayout _journeyInfoPlaceholder;
        private ObservableScrollView _scrollViewContainer;
        private ResultListDetailAdapter _adapter;
        /// <summary>
        /// One instance is assigned to every traffic type icon in AddTrafficTypeDrawable, so its
        /// gravity and bottom margin are changed in place for each icon.
        /// </summary>
        private LinearLayout.LayoutParams _layoutParams;
        /// <summary>
        /// Starts as a copy of the WrapContent sizes; RenderElementsOfTravelMeans sets its 2dp side
        /// margins.
        /// </summary>
        private LinearLayout.LayoutParams _textParams;
        private RefreshButton _refreshButton;
        private TextView _departureTime;
        private TextView _travelTimeLabel;
        private ProgressBar _progressBar;
        private JourneyDescriptionInfoAdapter _journeyInfoAdapter;

        /// <summary>
        /// When true, each journey fetched in FetchJourneyAndDraw is also written to
        /// JourneyHelper.Instance.SavedJourney.
        /// </summary>
        private bool _updateSavedJourney;

        /// <summary>
        /// Rebuilt from scratch by HandleNoPrice on every click in the no-price state.
        /// </summary>
        private string _noteModal;

        /// <summary>
        /// Leaves _journey null; only the other constructor supplies a journey.
        /// </summary>
        public JourneyDescriptionCardFragment()
        {
            Title = Strings.ConfirmjourneyinfocardRoutedescriptionHeader;
            PreferredTab = Tab.Travel;
        }

        public JourneyDescriptionCardFragment(
            Journey journey,
            bool updateSavedJourney = false) : this()
        {
            _journey = journey;
            _updateSavedJourney = updateSavedJourney;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(AnalyticsConstants.Screen.ChangesMap, Class.SimpleName);
            // All setup runs on the main thread because it touches views and awaits the fetch.
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(
                async () =>
                {
                    // The floater belongs to the activity rather than this card's layout, so it is
                    // looked up on every show.
                    _floaterButton = ((global::Android.App.Activity)Activity)?.FindViewById<JourneyChooseTicketButton>(Resource.Id.floater);

                    if (_floaterButton != null)
                    {
                        // Removing before adding keeps repeated shows from stacking handlers on
                        // the shared button.
                        _floaterButton.Click -= OnBuyButtonClick;
                        _floaterButton.Click += OnBuyButtonClick;

                        // Kept hidden until UpdateAvailabilityUI picks a state after the fetch.
                        _floaterButton.Visibility = ViewStates.Gone;

                        // Screenreader navigation flow: try to access floater button first then scrollview content
                        if ((int)global::Android.OS.Build.VERSION.SdkInt > 21)
                        {
                            // Relies on _scrollViewContainer, which OnCreateView has already
                            // assigned.
                            _floaterButton.AccessibilityTraversalBefore = _scrollViewContainer.Id;
                            _scrollViewContainer.AccessibilityTraversalAfter = _floaterButton.Id;
                        }
                    }

                    // FetchJourneyAndDraw has already shown the error modal and logged before
                    // rethrowing, so the exception is only stopped here; the refresh handler is
                    // then never subscribed for this show.
                    try
                    {
                        await FetchJourneyAndDraw();

                        // Update map so the correct journey is marked as active
                        RealtimeMapHelper.Instance.UpdateMapAsync(_journey, NavigationManager.GetTokenForMapUpdate()).FireAndForgetSafeAsync(typeof(JourneyDescriptionCardFragment));

                        // Subscribed only after a successful fetch, and enabled only while this
                        // card is the current one. OnCardHide removes it again.
                        _refreshButton.RefreshButtonClickedEventHandler += HandleRefreshClickedEvent;
                        _refreshButton.Enabled = NavigationManager.CurrentCard == this;
                    }
                    catch (Exception)
                    {
                    }
                });
        }

        /// <summary>
        /// Shows the progress bar while the journey is reloaded by its JourneyKey. On failure it
        /// shows an error modal, logs, disables the refresh button when refreshing, and rethrows.
        /// On success it posts the redraw of the route rows, info messages and button state. With
        /// refreshingJourney set, the departure time is recomputed and the refresh button is
        /// enabled again.
        /// </summary>
        private async Task FetchJourneyAndDraw(bool refreshingJourney = false)
        {
            _progressBar.Visibility = ViewStates.Visible;
            _journeyDetailWrapper.Visibility = ViewStates.Gone;

            try
            {
                // Replaces the stored journey with the fetched one, so every later step reads the
                // fresh data.
                _journey = await JourneyHelper.Instance.GetJourneyAsync(_journey.JourneyKey);
            }
            catch (Exception ex)
            {
                NavigationManager.ShowErrorModal(Strings.ErrormodalOldjourneykeyMessage);
                AnalyticsHelper.Instance.SendException(typeof(PickJourneyCardFragment), "Something went wrong while getting detailed journey", ex, false, "FetchJourneyAndDraw");
                if (refreshingJourney)
                {
                    NavigationManager.GetRefreshButton().Enabled = false;
                }

                // Rethrown so OnCardShow skips its remaining steps, and a refresh call hands the
                // error to FireAndForgetSafeAsync.
                throw;
            }
            finally
            {
                // Runs on failure too, so the old content is shown again instead of an endless
                // spinner.
                _journeyDetailWrapper.Visibility = ViewStates.Visible;
                _progressBar.Visibility = ViewStates.Gone;
            }

            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(
                async () =>
                {
                    // Clearing first means a refresh replaces the rows instead of adding a second
                    // copy.
                    _elvJourneyDetail.RemoveAllViews();
                    _adapter.UpdateRouteLinks(_journey.RouteLinks);
                    for (int i = 0; i < _adapter.Count; i++)
                    {
                        _elvJourneyDetail.AddView(_adapter.GetView(i, null, _elvJourneyDetail));
                    }

                    SetJourneyInfoMessages(_journey);

                    if (_updateSavedJourney)
                        JourneyHelper.Instance.SavedJourney = _journey;

                    // Travel time can change between fetches, so the screen-reader text set in
                    // SetupLabelViews is rewritten here.
                    _travelTimeLabel.ContentDescription = Strings.SharedTraveltimeLabel + ": " + _journey.GetFormattedTimeString(false, false);

                    // OnCreateView sets the first departure time, so it is only recomputed when
                    // refreshing. The refresh button is enabled again because a failed refresh
                    // disables it.
                    if (refreshingJourney)
                    {
                        SetDepartureTime();
                        NavigationManager.GetRefreshButton().Enabled = NavigationManager.CurrentCard == this;
                    }

                    UpdateAvailabilityUI();
                });
        }

        /// <summary>
        /// Both buttons outlive this card, so its handlers are removed and the floater is hidden
        /// for whatever card comes next.
        /// </summary>
        public override void OnCardHide()
        {
            base.OnCardHide();
            if (_floaterButton != null)
            {
                _floaterButton.Click -= OnBuyButtonClick;
                _floaterButton.Visibility = ViewStates.Gone;
            }

            if (_refreshButton != null)
            {
                _refreshButton.RefreshButtonClickedEventHandler -= HandleRefreshClickedEvent;
            }
        }

        /// <summary>
        /// CallTrip and ChooseTicket both lead to HandleChooseTicket, which checks for a call trip
        /// itself.
        /// </summary>
        private void OnBuyButtonClick(object sender, EventArgs e)
        {
            switch (_floaterButton.State)
            {
                case JourneyChooseTicketButton.ButtonState.NoPriceAvailable:
                    HandleNoPrice();
                    break;
                case JourneyChooseTicketButton.ButtonState.ChooseTicket:
                    HandleChooseTicket();
                    break;
                case JourneyChooseTicketButton.ButtonState.CallTrip:
                    HandleChooseTicket();
                    break;
            }
        }

        /// <summary>
        /// Joins the note text of every route link, in order, with a blank line between notes. For
        /// example, links with notes "A" and then "B", "C" give "A\n\nB\n\nC". With no notes the
        /// modal body is empty.
        /// </summary>
        private void HandleNoPrice()
        {
            _noteModal = string.Empty;
            List<RouteLink> routeLinks = _journey.RouteLinks.ToList();
            for (int k = 0; k <= (routeLinks.Count() - 1); k++)
            {
                RouteLink routeLink = routeLinks[k];
                if (routeLink.Notes.Count > 0)
                {
                    for (int i = 0; i <= (routeLink.Notes.Count() - 1); i++)
                    {
                        // The test is on the text built so far, so no separator comes before the
                        // first note, and a leading empty note adds none either.
                        if (_noteModal != string.Empty)
                        {
                            _noteModal += "\n\n";
                        }

                        _noteModal += routeLink.Notes[i].Text;
                    }
                }
            }

            NavigationManager.ShowMessageModal(PELVARA.App.Portable.Strings.NopricemodalNopriceHeader, _noteModal, null);
        }

        /// <summary>
        /// Without an existing user, a confirm modal is shown whose confirm action opens account
        /// creation. With a user, call-trip journeys go to the call-trip confirmation card with the
        /// local-service flag. Other journeys go straight to ticket type selection.
        /// </summary>
        private void HandleChooseTicket()
        {
            if (BellaUserHelper.Instance.Exists())
            {
                if (_journey.HasCallTrip())
                {
                    NavigationManager.Show(new CallTripConfirmationCardFragment(_journey.ProductCategories, _journey.Zones, _journey.TrafficTypeIds, _journey.HasLocalService()));
                }
                else
                {
                    NavigationManager.Show(new BuyTicketTypeCardFragment(_journey.ProductCategories, _journey.Zones, _journey.TrafficTypeIds, DisableTicketSave.No));
                }
            }
            else
            {
                NavigationManager.ShowConfirmModal(
                    Strings.NoaccountmodalNoaccountHeader,
                    Strings.NoaccountmodalNoaccountText,
                    new EventHandler((s, e) =>
                    {
                        NavigationManager.Show(new CreateAccountCardFragment(), true, true);
                    }),
                    null);
            }
        }

        /// <summary>
        /// Inflates the layout, caches the views, hides every warning header until
        /// UpdateAvailabilityUI runs, and fills the static texts. The journey-based parts follow
        /// only when a journey exists.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.card_journeydetails, container, false);

            _travelmeansRowLayout = view.FindViewById<LinearLayout>(Resource.Id.travelmeans_row);
            _scrollViewContainer = (ObservableScrollView)view.FindViewById(Resource.Id.svRouteDetailContainer);
            _elvJourneyDetail = view.FindViewById<LinearLayout>(Resource.Id.elvJourneyDetail);
            _journeyDetailWrapper = view.FindViewById<LinearLayout>(Resource.Id.journey_detail_wrapper);
            _layoutParams = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.WrapContent,
                ViewGroup.LayoutParams.WrapContent);

            _textParams = new LinearLayout.LayoutParams(new ViewGroup.LayoutParams(_layoutParams));

            _noPriceWarning = view.FindViewById<LinearLayout>(Resource.Id.no_price_warning);
            _noPriceWarning.Visibility = ViewStates.Gone;

            _callTripHeader = view.FindViewById<LinearLayout>(Resource.Id.call_trip_header);
            _callTripHeader.Visibility = ViewStates.Gone;

            _cancelledWarning = view.FindViewById<LinearLayout>(Resource.Id.cancelledwarning);
            _cancelledWarning.Visibility = ViewStates.Gone;

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            // Taken from the navigation manager, not from this layout; the same button is used
            // across cards.
            _refreshButton = NavigationManager.GetRefreshButton();

            _localServiceHeader = view.FindViewById<LinearLayout>(Resource.Id.localserviceheader);
            _localServiceHeader.Visibility = ViewStates.Gone;

            _journeyInfoPlaceholder = view.FindViewById<LinearLayout>(Resource.Id.journeyinfoplaceholder);
            _journeyInfoPlaceholder.Visibility = ViewStates.Gone;

            var noRouteInfo = view.FindViewById<TextView>(Resource.Id.noroutepricecardnoprice_text);
            noRouteInfo.Text = Strings.ConfirmjourneyinfocardNopriceText;

            var cancelText = view.FindViewById<TextView>(Resource.Id.cancelledwarningcanceledtrip_text);
            cancelText.Text = Strings.ConfirmjouneyinfocardCanceledtripText;

            var callTripHeaderText = view.FindViewById<TextView>(Resource.Id.call_trip_header_text);
            callTripHeaderText.Text = Strings.OrdercalltripcardOrdercalltripHeader;

            var localServiceHeaderText = view.FindViewById<TextView>(Resource.Id.localservicetitle);
            localServiceHeaderText.Text = Strings.OrderlocalservicecardOrderlocalserviceHeader;

            // With no journey, the view is returned half set up: _departureTime, the adapters and
            // _travelTimeLabel stay null.
            if (_journey == null)
            {
                AnalyticsHelper.Instance.SendException(typeof(JourneyDescriptionCardFragment), "JourneyDescriptionCardFragment recieved a null journey", new JourneyNullForDescriptionCardException(), false, "OnCreateView");
                return view;
            }

            var fromTextView = view.FindViewById<TextView>(Resource.Id.description_from);
            fromTextView.Text = _journey.FromDisplayName();

            var toTextView = view.FindViewById<TextView>(Resource.Id.description_to);
            toTextView.Text = _journey.ToDisplayName();
            toTextView.ContentDescription = Strings.SharedToLabel + ": " + _journey.ToDisplayName();

            _departureTime = view.FindViewById<TextView>(Resource.Id.description_departuretime);

            // Both adapters are reused by FetchJourneyAndDraw on every redraw.
            _adapter = new ResultListDetailAdapter();
            _journeyInfoAdapter = new JourneyDescriptionInfoAdapter(view.Context);

            // SetupLabelViews assigns _travelTimeLabel, which the later redraw writes to.
            SetDepartureTime();
            SetupLabelViews(view);
            SetupLayoutAndLayoutParameters(view);

            return view;
        }

        /// <summary>
        /// Rebuilds the placeholder children from the adapter on every call. The block is hidden
        /// when the journey has no information messages.
        /// </summary>
        private void SetJourneyInfoMessages(Journey journey)
        {
            if (journey.JourneyInformationMessages.Any())
            {
                _journeyInfoAdapter.SubmitList(journey.JourneyInformationMessages);
                _journeyInfoPlaceholder.RemoveAllViews();
                for (int i = 0; i < _journeyInfoAdapter.Count; i++)
                {
                    _journeyInfoPlaceholder.AddView(_journeyInfoAdapter.GetView(i, null, _journeyInfoPlaceholder));
                }

                _journeyInfoPlaceholder.Visibility = ViewStates.Visible;
            }
            else
            {
                _journeyInfoPlaceholder.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Shows the planned time. When there is a real-time departure or arrival deviation, or the
        /// journey is cancelled, the planned text is struck through. The real-time time is then
        /// appended after two spaces, except for a cancelled journey, where the struck-through time
        /// stands alone.
        /// </summary>
        private void SetDepartureTime()
        {
            _departureTime.Text = _journey.GetFormattedTimeString(false, _journey.HasRealTimeDepartureDeviation || _journey.HasRealTimeArrivalDeviation).ExchangeBreakingChars();
            // The strike length is taken from the string before ExchangeBreakingChars, so the span
            // covers exactly the planned-time part before anything is appended.
            var length = _journey.GetFormattedTimeString(false, _journey.HasRealTimeDepartureDeviation || _journey.HasRealTimeArrivalDeviation).Length;
            SpannableStringBuilder ssb = new SpannableStringBuilder(_departureTime.Text);
            if (_journey.HasRealTimeDepartureDeviation || _journey.HasRealTimeArrivalDeviation || _journey.IsCancelled)
            {
                var st = new StrikethroughSpan();
                ssb.SetSpan(st, 0, length, SpanTypes.InclusiveExclusive);
                if (!_journey.IsCancelled)
                    ssb.Append($"  {_journey.GetFormattedTimeString(true, false)}");
            }

            // Setting the SpannableStringBuilder keeps the strikethrough span, which plain Text
            // assignment would drop.
            _departureTime.SetText(ssb, TextView.BufferType.Editable);
        }

        private void SetupLayoutAndLayoutParameters(View view)
        {
            // Fills the screen below the card top. For example, a 1920 px display with a
            // CardTopHeight of 200 gives a height of 1720.
            view.LayoutParameters.Height = Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels - Configurations.CardTopHeight;
            RenderElementsOfTravelMeans();
        }

        /// <summary>
        /// Splits the non-walk route links into horizontal rows of icons. A new row starts when the
        /// current row holds NumberOfChangesPerRow icons, or when the current or previous link's
        /// traffic type must sit alone. For links A, S, B where only S must sit alone, the rows are
        /// [A], [S], [B]. If the first link must sit alone, the first row added before the loop
        /// stays empty.
        /// </summary>
        private void RenderElementsOfTravelMeans()
        {
            // 2dp converted to pixels and truncated. For example, a density of 2.75 gives 5.5,
            // then 5.
            var dp2 = global::Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.Resources.DisplayMetrics.Density * 2;
            var dp = (int)dp2;
            _textParams.SetMargins(dp, 0, dp, 0);
            _travelmeansRowLayout.RemoveAllViews();

            var count = _journey.RouteLinks.Count();

            var layout = new LinearLayout(global::Microsoft.Maui.ApplicationModel.Platform.CurrentActivity);
            var currentTravelmeansRow = 0;
            var previousTrafficTypeNeedsSeparateRow = false;

            _travelmeansRowLayout.AddView(layout);

            for (int i = 0; i < count; i++)
            {
                // Walk links add no icon but still count in the index, so a trailing walk link
                // means no icon gets lastItem set to true.
                if (_journey.RouteLinks[i].Line.TrafficType.IsWalk == false)
                {
                    var trafficTypeNeedsSeparateRow = Constants.Instance.TrafficTypeIdsThatNeedsSeparateRow.Contains(_journey.RouteLinks[i].Line.TrafficType.Id);

                    if (currentTravelmeansRow == Constants.Instance.NumberOfChangesPerRow || trafficTypeNeedsSeparateRow || previousTrafficTypeNeedsSeparateRow)
                    {
                        currentTravelmeansRow = 0;
                        layout = new LinearLayout(global::Microsoft.Maui.ApplicationModel.Platform.CurrentActivity);
                        // This sets the shared icon params, not the new row layout, so the 6 px
                        // margin applies to icons that use that instance.
                        _layoutParams.BottomMargin = 6;
                        _travelmeansRowLayout.AddView(layout);
                    }

                    previousTrafficTypeNeedsSeparateRow = trafficTypeNeedsSeparateRow;
                    currentTravelmeansRow++;

                    // The current row is passed by ref, so the icons land in whichever row the
                    // checks above selected.
                    AddRouteLinkDrawables(
                        _journey.RouteLinks[i].Line,
                        i == count - 1,
                        _journey.RouteLinks[i].IsCallTrip,
                        ref layout);
                }
            }
        }

        /// <summary>
        /// Picks the icon in a fixed order of precedence: a change icon when both line and train
        /// numbers are 0, then call trip, then local service, then the traffic type's own drawable.
        /// A TravelIcon with the line number follows only when the line number text is not empty.
        /// </summary>
        private void AddRouteLinkDrawables(Line line, bool lastItem, bool isCallTrip, ref LinearLayout layout)
        {
            int drawable;
            if (line.LineNo == 0 && line.TrainNo == 0)
                drawable = Resource.Drawable.T_changeto_normal;
            else if (isCallTrip)
                drawable = Resource.Drawable.T_call_trip;
            else if (line.TrafficType.IsLocalService)
                drawable = Resource.Drawable.T_localservice;
            else
                drawable = line.TrafficType.GetTrafficTypeDrawableId();

            AddTrafficTypeDrawable(drawable, ref line, ref layout);

            var lineNo = line.GetLineNoText();
            if (!string.IsNullOrEmpty(lineNo))
            {
                layout.AddView(new TravelIcon(global::Microsoft.Maui.ApplicationModel.Platform.CurrentActivity, line));
            }
        }

        private void AddTrafficTypeDrawable(int resourceId, ref Line line, ref LinearLayout layout)
        {
            var icon = new AppCompatImageView(global::Microsoft.Maui.ApplicationModel.Platform.CurrentActivity);
            // Centre gravity is used unless the traffic type draws its line number in a circle.
            if (line.TrafficType.DrawLineNoInCircle == false)
            {
                _layoutParams.Gravity = GravityFlags.Center;
            }
            else
            {
                _layoutParams.Gravity = GravityFlags.NoGravity;
            }

            icon.LayoutParameters = _layoutParams;

            icon.SetImageResource(resourceId);
            layout.AddView(icon);
        }

        /// <summary>
        /// Sets each label and a screen-reader description that joins the label with its value. The
        /// zones description is only set when Zones is not null.
        /// </summary>
        private void SetupLabelViews(View view)
        {
            var labelFrom = view.FindViewById<TextView>(Resource.Id.fareinfofrom);
            var labelTo = view.FindViewById<TextView>(Resource.Id.fareinfoto);
            _travelTimeLabel = view.FindViewById<TextView>(Resource.Id.fareinfotraveltime);
            var labelLine = view.FindViewById<TextView>(Resource.Id.fareinfoline);
            var labelZones = view.FindViewById<TextView>(Resource.Id.fareinfozones);
            var labelInfoChanges = view.FindViewById<TextView>(Resource.Id.fareinfochanges);

            if (_journey != null)
            {
                labelFrom.Text = Strings.SharedFromLabel;
                labelFrom.ContentDescription = Strings.SharedFromLabel + ": " + _journey.FromDisplayName();

                labelTo.Text = Strings.SharedToLabel;
                labelTo.ContentDescription = Strings.SharedToLabel + ": " + _journey.ToDisplayName();

                _travelTimeLabel.Text = Strings.SharedTraveltimeLabel;
                _travelTimeLabel.ContentDescription = Strings.SharedTraveltimeLabel + ": " + _journey.GetFormattedTimeString(false, false);

                labelLine.Text = Strings.SharedLineLabel;
                labelLine.ContentDescription = Strings.SharedLineLabel + ": " + _journey.GetFormattedLineNames();

                labelZones.Text = Strings.SharedZonesLabel;
                if (_journey.Zones != null)
                    labelZones.ContentDescription = Strings.SharedZonesLabel + ": " + _journey.GetFormattedZonesString();

                var fareinfozonestype = view.FindViewById<TextView>(Resource.Id.fareinfozonestype);
                fareinfozonestype.Text = _journey.GetZonesString();

                labelInfoChanges.Text = Strings.mapInfoChange;
                labelInfoChanges.ContentDescription = $"{Strings.mapInfoChange}: {_journey.NoOfChanges}";

                var fareinfoChangesNumber = view.FindViewById<TextView>(Resource.Id.fareinfochangesNumber);
                fareinfoChangesNumber.Text = _journey.GetJourneyChangesText();
            }
        }

        /// <summary>
        /// Logs and returns if the journey or any header view is null. Otherwise the first matching
        /// case wins. A cancelled journey shows only its warning and leaves the floater hidden. A
        /// journey without product categories gets the no-price state and warning, plus a call-trip
        /// or local-service header if it has a call trip. A priced call trip gets the CallTrip
        /// state and its header. Anything else gets ChooseTicket.
        /// </summary>
        private void UpdateAvailabilityUI()
        {
            if (_journey == null || _noPriceWarning == null || _localServiceHeader == null || _callTripHeader == null || _cancelledWarning == null)
            {
                AnalyticsHelper.Instance.SendException(typeof(JourneyDescriptionCardFragment), $"Something is null in UpdateAvailabilityUI. _journey {_journey == null}," +
                    $" _noPriceWarning {_noPriceWarning == null}, _localServiceHeader {_localServiceHeader == null}, _callTripHeader {_callTripHeader == null}, " +
                    $"_cancelledWarning {_cancelledWarning == null}", new NullInAvailabilityUIException(), false, "UpdateAvailabilityUI");
                return;
            }

            if (_journey.IsCancelled)
            {
                _cancelledWarning.Visibility = ViewStates.Visible;
                return;
            }

            // An empty category list counts the same as a missing one.
            if (_journey?.ProductCategories == null || _journey.ProductCategories.Count == 0)
            {
                SetFloaterStateAndVisibility(JourneyChooseTicketButton.ButtonState.NoPriceAvailable, ViewStates.Visible);
                _noPriceWarning.Visibility = ViewStates.Visible;

                if (_journey.HasCallTrip())
                {
                    if (_journey.HasLocalService())
                    {
                        _localServiceHeader.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _callTripHeader.Visibility = ViewStates.Visible;
                    }
                }

                return;
            }

            if (_journey.HasCallTrip())
            {
                SetFloaterStateAndVisibility(JourneyChooseTicketButton.ButtonState.CallTrip, ViewStates.Visible);
                if (_journey.HasLocalService())
                {
                    _localServiceHeader.Visibility = ViewStates.Visible;
                }
                else
                {
                    _callTripHeader.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                _noPriceWarning.Visibility = ViewStates.Gone;
                SetFloaterStateAndVisibility(JourneyChooseTicketButton.ButtonState.ChooseTicket, ViewStates.Visible);
            }
        }

        /// <summary>
        /// The floater is shared by the activity, so only the current card may change it; otherwise
        /// the call does nothing.
        /// </summary>
        private void SetFloaterStateAndVisibility(JourneyChooseTicketButton.ButtonState buttonState, ViewStates viewState)
        {
            if (_floaterButton != null && NavigationManager.CurrentCard == this)
            {
                _floaterButton.State = buttonState;
                _floaterButton.Visibility = viewState;
            }
        }

        public void HandleRefreshClickedEvent(object sender, EventArgs args)
        {
            // Not awaited; FireAndForgetSafeAsync receives any exception, including the one
            // FetchJourneyAndDraw rethrows.
            FetchJourneyAndDraw(true).FireAndForgetSafeAsync(typeof(JourneyDescriptionCardFragment));
        }
    }
}
