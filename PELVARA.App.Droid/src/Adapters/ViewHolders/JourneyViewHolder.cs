/*
 * Shows one journey search result in a RecyclerView row. The row holds an optional date header,
 * rows of traffic type and line icons for each route link, planned and recalculated times, travel
 * duration, deviation and cancellation markers, and a departure description. Bind first resets the
 * date header views, then fills each part in turn, handing the icon rows to
 * RenderElementsOfTravelMeans and the departure text to GetDepartureDescription. The holder is its
 * own click listener and reports the layout position through ClickEventHandler. Views found once
 * in the constructor are reused across binds, so each branch sets the visibility of the views it
 * relies on.
 */
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Linq;
using Android.Text;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Views.Travel;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Formatters;
using Microsoft.Maui.ApplicationModel;
using Line = PELVARA.App.Portable.Business.Entities.Line;
using Strings = PELVARA.App.Portable.Strings;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class JourneyViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private readonly Android.Widget.LinearLayout _imgDeviationInfo;
        private readonly Android.Widget.LinearLayout _imgCancelledInfo;
        private readonly Android.Widget.LinearLayout _llJourneyTravelMeans;
        /// <summary>
        /// Shared by every traffic type image this holder adds; AddTrafficTypeDrawable sets its
        /// gravity before assigning it.
        /// </summary>
        private Android.Widget.LinearLayout.LayoutParams _layoutParams;
        private Android.Widget.LinearLayout.LayoutParams _textParams;
        private readonly Android.Widget.TextView _txtDepartsFrom;
        private readonly Android.Widget.TextView _txtJourneyResultTime;
        private readonly Android.Widget.TextView _txtJourneyResultTravelTime;
        private readonly Android.Widget.TextView _txtJourneyResultTravelRealTime;
        private readonly Android.Widget.TextView _txtRecalculatedTime;
        private readonly Android.Widget.TextView _newDateTextView;
        private readonly Android.Widget.TextView _noMoreJourneysThisDayTextView;
        private readonly View _itemDivider;

        /// <summary>
        /// Starts with an empty handler. The int argument is the holder's layout position when
        /// clicked.
        /// </summary>
        public event EventHandler<int> ClickEventHandler = (a, b) => { };

        public JourneyViewHolder(View view) : base(view)
        {
            // Registered once in the constructor, so OnClick runs for every tap on the row.
            view.SetOnClickListener(this);
            _txtJourneyResultTime = view.FindViewById<Android.Widget.TextView>(Resource.Id.txtJourneyResultTime);
            _txtJourneyResultTravelTime = view.FindViewById<Android.Widget.TextView>(Resource.Id.txtjourneytravelresulttime);
            _txtRecalculatedTime = view.FindViewById<Android.Widget.TextView>(Resource.Id.txtRecalculatedArrivalTime);
            _txtJourneyResultTravelRealTime = view.FindViewById<Android.Widget.TextView>(Resource.Id.txtjourneytravelrealtimeresulttime);
            _imgDeviationInfo = view.FindViewById<Android.Widget.LinearLayout>(Resource.Id.icontrafficinfo);
            // These two labels are fixed texts, set once here rather than in Bind.
            view.FindViewById<Android.Widget.TextView>(Resource.Id.txttrafficInfoMessage).Text = Strings.PickjoureycardTrafficinformationText;
            _imgCancelledInfo = view.FindViewById<Android.Widget.LinearLayout>(Resource.Id.iconcancelledinfo);
            view.FindViewById<Android.Widget.TextView>(Resource.Id.txtdisturbancetInfoMessage).Text = Strings.PickjoureycardTrafficideviationText;
            _txtDepartsFrom = view.FindViewById<Android.Widget.TextView>(Resource.Id.txtJourneyNextStopsFrom);
            _llJourneyTravelMeans = view.FindViewById<Android.Widget.LinearLayout>(Resource.Id.llJourneyTravelMeans);
            _newDateTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.txtNextStopsFrom);
            _itemDivider= view.FindViewById<View>(Resource.Id.item_divider);
            _noMoreJourneysThisDayTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.txtNoMoreJourneysThisDay);
            // _textParams is built from a copy of the same wrap-content size. It is a separate
            // object whose margins RenderElementsOfTravelMeans sets.
            _layoutParams = new Android.Widget.LinearLayout.LayoutParams(AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams.WrapContent, AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams.WrapContent);
            var tmpLayoutParameters = new Android.Views.ViewGroup.LayoutParams(_layoutParams);
            _textParams = new Android.Widget.LinearLayout.LayoutParams(tmpLayoutParameters);
        }

        public void Bind(int position, Journey item, bool newDate, DateTime searchDate)
        {
            // The header, message and divider go back to their default state before each bind, so
            // a recycled row does not keep a header meant for another item.
            _noMoreJourneysThisDayTextView.Visibility = ViewStates.Gone;
            _newDateTextView.Visibility = ViewStates.Gone;
            _itemDivider.Visibility = ViewStates.Visible;

            // The caller decides newDate. At position 0, a header appears only when the first
            // journey departs after the search day, together with the message that no trips remain
            // that day. Searching on day D and getting a first journey on D+1 shows both. A first
            // journey on the search day hides the header and the divider. At any later position,
            // newDate shows the date header instead of the divider.
            if (newDate)
            {
                var itemDate = item.DepartureDateTime.ToLocalTime().Date;
                if (position == 0)
                {
                    if (itemDate > searchDate.Date)
                    {
                        _newDateTextView.Visibility = ViewStates.Visible;
                        _newDateTextView.Text = itemDate.ToTodayTomorrowOrDateString();

                        _noMoreJourneysThisDayTextView.Visibility = ViewStates.Visible;
                        _noMoreJourneysThisDayTextView.Text = Strings.errorNoTripsTodayFound;
                    }
                    else
                    {
                        _newDateTextView.Visibility = ViewStates.Gone;
                        _itemDivider.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    _newDateTextView.Visibility = ViewStates.Visible;
                    _itemDivider.Visibility = ViewStates.Gone;
                    _newDateTextView.Text =  itemDate.ToTodayTomorrowOrDateString();
                }
            }

            RenderElementsOfTravelMeans(item);
            _txtJourneyResultTime.Text = item.GetRouteTitle();

            // Three states. Cancelled strikes through the planned time and the travel time. A
            // real-time deviation strikes through the planned time and shows the recalculated
            // time. Otherwise the planned time is shown plain.
            if (item.IsCancelled)
            {
                _txtRecalculatedTime.Visibility = ViewStates.Gone;
                _txtJourneyResultTravelRealTime.Visibility = ViewStates.Gone;
                _txtJourneyResultTravelTime.Visibility = ViewStates.Visible;
                _txtJourneyResultTime.SetBackgroundResource(Resource.Drawable.backgroundstrikethrough);

                // The struck-through planned time is hidden from accessibility; the normal branch
                // sets it back to Yes.
                _txtJourneyResultTime.ImportantForAccessibility = Android.Views.ImportantForAccessibility.No;
                _txtJourneyResultTravelTime.Text = string.Format("({0})", TimeFormatter.CalculateTravelTime(item.TravelTime));
                _txtJourneyResultTravelTime.SetBackgroundResource(Resource.Drawable.backgroundstrikethrough);
            }
            else if (item.HasRealTimeDepartureDeviation || item.HasRealTimeArrivalDeviation)
            {
                _txtRecalculatedTime.Visibility = ViewStates.Visible;
                _txtJourneyResultTravelRealTime.Visibility = ViewStates.Visible;
                _txtJourneyResultTravelTime.Visibility = ViewStates.Gone;
                _txtRecalculatedTime.Text = item.GetRouteTitle(true);
                _txtJourneyResultTime.SetBackgroundResource(Resource.Drawable.backgroundstrikethrough);

                _txtJourneyResultTime.ImportantForAccessibility = Android.Views.ImportantForAccessibility.No;
                _txtJourneyResultTravelTime.Text = string.Format("({0})", TimeFormatter.CalculateTravelTime(item.TravelTime));
                // Both duration views get the same text computed from TravelTime; only their
                // visibility differs between the branches.
                _txtJourneyResultTravelRealTime.Text = string.Format("({0})", TimeFormatter.CalculateTravelTime(item.TravelTime));
            }
            else
            {
                // The normal branch sets a transparent background and alpha 1, so a row recycled
                // from a cancelled or delayed journey loses its strike-through.
                _txtJourneyResultTime.Alpha = 1;
                _txtJourneyResultTime.SetBackgroundColor(Color.Transparent);
                _txtJourneyResultTime.ImportantForAccessibility = Android.Views.ImportantForAccessibility.Yes;

                _txtJourneyResultTravelTime.Alpha = 1;
                _txtJourneyResultTravelTime.SetBackgroundColor(Color.Transparent);

                _txtRecalculatedTime.Visibility = ViewStates.Gone;
                _txtJourneyResultTravelRealTime.Visibility = ViewStates.Gone;
                _txtJourneyResultTravelTime.Visibility = ViewStates.Visible;
                _txtJourneyResultTravelTime.Text = string.Format("({0})", TimeFormatter.CalculateTravelTime(item.TravelTime));
                _txtJourneyResultTravelRealTime.Text = string.Format("({0})", TimeFormatter.CalculateTravelTime(item.TravelTime));
            }

            // The info marker follows HasDeviationInformation. The cancelled marker shows for
            // disturbances or cancellation, and its spoken text says which of the two.
            _imgDeviationInfo.Visibility = item.HasDeviationInformation() ? ViewStates.Visible : ViewStates.Gone;

            _imgCancelledInfo.ContentDescription = Strings.accessibilityJourneyTrafficInfoMessage;
            _imgCancelledInfo.Visibility = item.HasDeviationDisturbances() || item.IsCancelled ? ViewStates.Visible : ViewStates.Gone;
            _imgCancelledInfo.ContentDescription = item.IsCancelled ? Strings.accessibilityJourneyCancelledMessage : Strings.accessibilityJourneyDisturbanceMessage;            

            GetDepartureDescription(item);
        }

        private void RenderElementsOfTravelMeans(Journey item)
        {
            // The 2 dp margin is converted with the display density, for example 6 pixels at
            // density 3.0.
            const int TravelModeMarginDp = 2;
            var margin = (int)(Platform.CurrentActivity.Resources.DisplayMetrics.Density * TravelModeMarginDp);
            _textParams.SetMargins(margin, 0, margin, 0);
            // On each bind the container is emptied and a first row is added; the links are then
            // placed into rows.
            _llJourneyTravelMeans.RemoveAllViews();

            var numberOfLinks = item.RouteLinks.Count();

            var linearLayout = new Android.Widget.LinearLayout(Platform.CurrentActivity);
            linearLayout.SetGravity(GravityFlags.CenterVertical);
            _llJourneyTravelMeans.AddView(linearLayout);

            var count = 0;
            var trafficTypeRowStartedInActualRow = false;
            // A new row starts when the current one already holds NumberOfChangesPerRow links,
            // when this link's traffic type is listed as needing its own row, or when the previous
            // link had such a type. With a limit of 3 and five ordinary links, the rows hold 3 and
            // 2. A listed type between two ordinary links sits alone, and the following link
            // starts another row. If the first link is a listed type, the first row stays empty.
            for (var i = 0; i < numberOfLinks; i++)
            {
                var startTrafficTypeInNewRow = Constants.Instance.TrafficTypeIdsThatNeedsSeparateRow.Contains(item.RouteLinks[i].Line.TrafficType.Id);
                if (count == Constants.Instance.NumberOfChangesPerRow
                    || startTrafficTypeInNewRow
                    || trafficTypeRowStartedInActualRow)

                {
                    count = 0;
                    linearLayout = new Android.Widget.LinearLayout(Platform.CurrentActivity);
                    linearLayout.SetGravity(GravityFlags.CenterVertical);
                    _layoutParams.BottomMargin = 6;
                    _llJourneyTravelMeans.AddView(linearLayout);
                }

                trafficTypeRowStartedInActualRow = startTrafficTypeInNewRow;
                count++;

                // Only the final link is passed with lastItem true.
                AddRouteLinkDrawables(item.RouteLinks[i].Line, i == numberOfLinks - 1, item.RouteLinks[i].IsCallTrip, ref linearLayout);
            }
        }

        /// <summary>
        /// Chooses the image in this order. No line and no train number gives txt_icon_fuss. A call
        /// trip gives txt_icon_calltrip. A local service gives royal_blue_circle. Anything else
        /// uses the traffic type's own drawable. The line number icon is added after the image only
        /// when GetLineNoText returns text.
        /// </summary>
        private void AddRouteLinkDrawables(Line line, bool lastItem, bool isCallTrip, ref Android.Widget.LinearLayout layout)
        {
            int resourceId;
            if (line.LineNo == default && line.TrainNo == default)
                resourceId = Resource.Drawable.txt_icon_fuss;
            else if (isCallTrip)
                resourceId = Resource.Drawable.txt_icon_calltrip;
            else if (line.TrafficType.IsLocalService)
                resourceId = Resource.Drawable.royal_blue_circle;
            else
                resourceId = line.TrafficType.GetTrafficTypeDrawableId();

            AddTrafficTypeDrawable(resourceId, ref line, ref layout);

            var lineNo = line.GetLineNoText();

            if (!string.IsNullOrEmpty(lineNo))
            {
                layout.AddView(new TravelIcon(Platform.CurrentActivity, line, false));
            }
        }

        private void AddTrafficTypeDrawable(int resourceId, ref Line line, ref Android.Widget.LinearLayout layout)
        {
            var resource = new AppCompatImageView(Platform.CurrentActivity);

            // Lines whose number is drawn in a circle get no gravity; all others are centred.
            if (!line.TrafficType.DrawLineNoInCircle)
            {
                _layoutParams.Gravity = GravityFlags.Center;
            }
            else
            {
                _layoutParams.Gravity = GravityFlags.NoGravity;
            }

            resource.LayoutParameters = _layoutParams;            
            resource.SetImageResource(resourceId);
            layout.AddView(resource);
        }

        private void GetDepartureDescription(Journey journey)
        {
            // Cleared first because the text is built with Append, which would otherwise add to
            // the previous journey's description.
            _txtDepartsFrom.Text = string.Empty;
            var departureDescription = journey.GetDepartureDescriptionText();

            // The result is read as four strings. Indexes 0 and 2 are added as plain text, and
            // indexes 1 and 3 are bold over their full length. A null result leaves the text
            // empty.
            if (departureDescription != null)
            {
                var stopName = new SpannableString(departureDescription[1]);
                stopName.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, stopName.Length(), 0);
                var stationName = new SpannableString(departureDescription[3]);
                stationName.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, stationName.Length(), 0);

                // When index 0 is blank, both it and the bold index 1 are left out, and only index
                // 2 followed by the bold index 3 is shown.
                if (!string.IsNullOrWhiteSpace(departureDescription[0]))
                {
                    _txtDepartsFrom.Append(departureDescription[0] + " ");
                    _txtDepartsFrom.Append(stopName);
                    _txtDepartsFrom.Append(" ");
                }

                _txtDepartsFrom.Append(departureDescription[2] + " ");
                _txtDepartsFrom.Append(stationName);
            }
        }

        /// <summary>
        /// Reports the layout position at tap time rather than a stored one, so it stays correct
        /// after items move.
        /// </summary>
        public void OnClick(View v)
        {
            ClickEventHandler?.Invoke(this, LayoutPosition);
        }
    }
}
