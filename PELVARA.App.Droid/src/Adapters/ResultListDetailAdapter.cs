/*
 * Builds the detail rows for one journey result, one RouteLink leg per row, for a list view.
 * UpdateRouteLinks swaps the backing list and asks for a redraw. Count and the indexer read that
 * list, and GetView builds each row from scratch. A row holds departure and arrival times with
 * real-time changes, a line track coloured from the line's colour codes, line and traffic icons,
 * notes, deviation banners and an expandable list of points on the route. The track style picked
 * for a row is kept in the _type field and reused by that row's notes, and every
 * DeviationNotification created is also kept in a list on the adapter.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;
using AndroidX.Core.View;
using PELVARA.Api.DTO.Deviation;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Views.Travel;
using PELVARA.App.Droid.Utilities.Custom;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Adapters
{
    public class ResultListDetailAdapter : BaseAdapter<RouteLink>
    {
        /// <summary>
        /// Backing list for Count, the indexer and GetView; UpdateRouteLinks replaces it by
        /// reference rather than copying it.
        /// </summary>
        private IList<RouteLink> _routeLinks;
        private bool _hasCircaTime;

        /// <summary>
        /// Receives every DeviationNotification that GetView creates, across all rows and all
        /// calls; entries are only ever added here.
        /// </summary>
        private List<DeviationNotification> deviationNotifications;

        /// <summary>
        /// Track styles for a row: Dotted comes from the traffic type, Layered is used when the
        /// line has a shadow colour, and FillColor is used otherwise.
        /// </summary>
        enum RoutLinkType
        {
            Dotted,
            Layered,
            FillColor
        }

        /// <summary>
        /// GetView writes this before its notes loop reads it, so each row's notes follow that
        /// row's track style; each call overwrites the value left by the previous row.
        /// </summary>
        private RoutLinkType _type;
        /// <summary>
        /// Starts with empty lists, so Count is 0 until UpdateRouteLinks supplies data.
        /// </summary>
        public ResultListDetailAdapter()
        {
            _hasCircaTime = false;
            _routeLinks = new List<RouteLink>();
            deviationNotifications = new List<DeviationNotification>();
        }

        public override int Count
        {
            get
            {
                return _routeLinks.Count;
            }
        }

        public override RouteLink this[int position]
        {
            get
            {
                return _routeLinks[position];
            }
        }

        /// <summary>
        /// Keeps the caller's list itself, so later changes to newRouteLinks show on the next
        /// redraw; NotifyDataSetChanged makes the list view call Count and GetView again.
        /// </summary>
        public void UpdateRouteLinks(IList<RouteLink> newRouteLinks)
        {
            _routeLinks = newRouteLinks;
            _hasCircaTime = _routeLinks.HasCircaTime();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The row position doubles as the id, so an id only identifies a leg while the list stays
        /// unchanged.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Inflates a new cell on every call and ignores convertView, so nothing from a previously
        /// shown row needs resetting. Order matters: the track section sets _type and lineFillColor
        /// before the notes section reads them, and the last-row check overrides the icon tint set
        /// just before it.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            RouteLink routeLink = this[position];
            View view = Platform.CurrentActivity.LayoutInflater.Inflate(Resource.Layout.route_link_cell, null);

            TextView departureTime = view.FindViewById<TextView>(Resource.Id.departure_time);
            TextView fromStop = view.FindViewById<TextView>(Resource.Id.from);
            TextView arrivalTime = view.FindViewById<TextView>(Resource.Id.arrival_time);
            TextView arrivalRealTime = view.FindViewById<TextView>(Resource.Id.arrival_real_time);
            TextView toStop = view.FindViewById<TextView>(Resource.Id.to);

            // The scheduled time goes in first; the branches below may replace it with
            // struck-through text.
            departureTime.Text = routeLink.GetLocalDepartureTime(false);
            string departureRealTime = routeLink.GetLocalDepartureTime(true);

            fromStop.Text = routeLink.GetStartPointText();
            departureTime.ImportantForAccessibility = ImportantForAccessibility.Yes;

            // A cancelled leg only gets the deviation background and never the struck-through
            // real-time text, because the else-if is then skipped.
            if (routeLink.IsCancelled)
            {
                departureTime.SetBackgroundResource(Resource.Drawable.route_link_deviation_background);
            }
            else if (routeLink.HasRealTimeDepartureDeviationThatIsNotNull())
            {
                // Example: scheduled 12:05 and real-time 12:08 give the text "12:05 12:08" with
                // only "12:05" struck through, since the span covers exactly the scheduled string.
                // Equal times leave the plain scheduled text.
                if (!routeLink.DepartureDateTime.Equals(routeLink.RealTimeDepartureDateTime))
                {
                    string departure = routeLink.GetLocalDepartureTime(false);
                    SpannableStringBuilder sb = new SpannableStringBuilder(departure);
                    StrikethroughSpan strikeThrough = new StrikethroughSpan();
                    sb.SetSpan(strikeThrough, 0, departure.Length, SpanTypes.ExclusiveExclusive);
                    sb.Append(" " + departureRealTime.ExchangeBreakingChars());
                    departureTime.SetText(sb, TextView.BufferType.Editable);
                }
            }

            // When a real-time arrival exists, the real-time label is shown even if it matches the
            // schedule. Only a differing time marks the scheduled label with the deviation
            // background and hides it from accessibility.
            if (routeLink.HasRealTimeArrivalDeviationThatIsNotNull())
            {
                arrivalRealTime.Visibility = ViewStates.Visible;
                if (!routeLink.ArrivalDateTime.Equals(routeLink.RealTimeArrivalDateTime))
                {
                    arrivalTime.SetBackgroundResource(Resource.Drawable.route_link_deviation_background);
                    arrivalTime.ImportantForAccessibility = ImportantForAccessibility.No;
                }
            }
            else
            {
                arrivalTime.ImportantForAccessibility = ImportantForAccessibility.Yes;
                arrivalRealTime.Visibility = ViewStates.Gone;
            }

            View circle = view.FindViewById<View>(Resource.Id.pointView);
            View lineConnectionTop = view.FindViewById<View>(Resource.Id.lineConnectionTop);
            View lineConnectionBottom = view.FindViewById<View>(Resource.Id.lineConnectionBottom);
            View lineConnectionPointTop = view.FindViewById<View>(Resource.Id.lineConnectionPointTop);
            View lineConnectionPointBottom = view.FindViewById<View>(Resource.Id.lineConnectionPointBottom);
            ImageView lineIcon = view.FindViewById<ImageView>(Resource.Id.line_icon);

            // The line's fill colour starts as black and stays black when FillColor cannot be
            // parsed. The same fallback is then used for connectors, circle, icon and notes.
            Color lineFillColor = Color.Black;
            Color shadowColor = Color.Black;

            // Mutate gives this row its own drawable state, so recolouring the shadow and front
            // layers below does not change other rows that load the same resource.
            LayerDrawable drawable = (LayerDrawable) Platform.CurrentActivity.GetDrawable(Resource.Drawable.route_link_point_color).Mutate();

            // Dotted tracks ignore the line's colour codes altogether; lineFillColor is not parsed
            // in this branch and stays black.
            if (routeLink.Line.TrafficType.RouteLinkLineDotted)
            {
                _type = RoutLinkType.Dotted;
                lineConnectionTop.SetBackgroundResource(Resource.Drawable.route_link_line_dotted);
                lineConnectionBottom.SetBackgroundResource(Resource.Drawable.route_link_line_dotted);
                lineConnectionPointTop.SetBackgroundResource(Resource.Drawable.route_link_line_dotted);
                lineConnectionPointBottom.SetBackgroundResource(Resource.Drawable.route_link_line_dotted);
                ViewCompat.SetBackgroundTintList(circle, ColorStateList.ValueOf(Color.Black));
                ViewCompat.SetBackgroundTintList(lineIcon, ColorStateList.ValueOf(Color.Black));
            }
            else
            {
                try
                {
                    // ParseColor throws IllegalArgumentException for text it cannot read, and the
                    // catch turns that into the black default.
                    lineFillColor = Color.ParseColor(routeLink.Line.GetLineBackgroundColorCode().FillColor);
                }
                catch (Java.Lang.IllegalArgumentException)
                {
                    //Color not valid, use default instead
                }
                
                // A non-empty ShadowColor selects the layered style. Like FillColor it is parsed
                // inside a try, so an unparseable shadow value keeps the black default.
                if (!string.IsNullOrEmpty(routeLink.Line.GetLineBackgroundColorCode().ShadowColor))
                {
                    _type = RoutLinkType.Layered;

                    try
                    {
                        shadowColor = Color.ParseColor(routeLink.Line.GetLineBackgroundColorCode().ShadowColor);
                    }
                    catch (Java.Lang.IllegalArgumentException)
                    {
                        //Color not valid, use default instead
                    }
                    // The layer ids select the two GradientDrawable layers inside the mutated
                    // drawable. That one drawable instance then becomes the background of all four
                    // connectors and, later, of this row's note connectors.
                    var back = (GradientDrawable)drawable.FindDrawableByLayerId(Resource.Id.shadowView);
                    var front = (GradientDrawable)drawable.FindDrawableByLayerId(Resource.Id.frontView);

                    back.SetColor(shadowColor);
                    front.SetColor(lineFillColor);
                    lineConnectionTop.Background = drawable;
                    lineConnectionBottom.Background = drawable;
                    lineConnectionPointTop.Background = drawable;
                    lineConnectionPointBottom.Background = drawable;
                    ViewCompat.SetBackgroundTintList(lineIcon, ColorStateList.ValueOf(lineFillColor));

                    // The point circle gets a GradientDrawable filled with the line colour and
                    // given a 2-pixel black outline.
                    var semiCircleDrawableBackground =
                        (GradientDrawable)ContextCompat.GetDrawable(Platform.AppContext,
                            Resource.Drawable.has_pointsonroute_backgound);
                    semiCircleDrawableBackground.SetStroke(2, Color.Black);
                    semiCircleDrawableBackground.SetColor(ColorStateList.ValueOf(lineFillColor));
                    circle.SetBackgroundDrawable(semiCircleDrawableBackground);
                }
                else
                {
                    // Without a shadow colour, the connectors, circle and icon use the plain fill
                    // colour, which is black when FillColor could not be parsed.
                    _type = RoutLinkType.FillColor;

                    lineConnectionTop.SetBackgroundColor(lineFillColor);
                    lineConnectionBottom.SetBackgroundColor(lineFillColor);
                    lineConnectionPointTop.SetBackgroundColor(lineFillColor);
                    lineConnectionPointBottom.SetBackgroundColor(lineFillColor);
                    ViewCompat.SetBackgroundTintList(circle, ColorStateList.ValueOf(lineFillColor));
                    ViewCompat.SetBackgroundTintList(lineIcon, ColorStateList.ValueOf(lineFillColor));
                }
            }

            // Last row: the line icon becomes the finish marker and is tinted white, replacing
            // whatever tint the track section applied.
            if (position + 1 == Count)
            {
                lineIcon.SetImageDrawable(ContextCompat.GetDrawable(parent.Context, Resource.Drawable.ic_line_finish));
                ViewCompat.SetBackgroundTintList(lineIcon, ColorStateList.ValueOf(Color.White));
            }

            arrivalTime.Text = routeLink.GetLocalArrivalTime();
            arrivalRealTime.Text = routeLink.GetLocalArrivalTime(true);
            toStop.Text = routeLink.GetStopPointText();
            int trafficTypeDrawableId = routeLink.GetTrafficTypeDrawableId();

            ImageView trafficType = (ImageView) view.FindViewById(Resource.Id.transportModeIcon);
            trafficType.SetImageResource(trafficTypeDrawableId);

            // Walking legs show no transport-mode icon.
            if (routeLink.Line.TrafficType.IsWalk)
            {
                trafficType.Visibility = ViewStates.Gone;
            }

            string lineNo = routeLink.Line.GetLineNoText();
            LinearLayout lineNoLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.lineNoMaterialViewsLinearLayout);

            // An empty line number leaves the layout as inflated. Otherwise the layout is cleared
            // before one TravelIcon is added, and lines not drawn in a circle, other than walks,
            // get wrap-content sizes instead of the layout's own.
            if (!string.IsNullOrEmpty(lineNo))
            {
                lineNoLinearLayout.RemoveAllViews();

                if (!routeLink.Line.TrafficType.DrawLineNoInCircle && !routeLink.Line.TrafficType.IsWalk)
                {
                    lineNoLinearLayout.LayoutParameters.Width = ViewGroup.LayoutParams.WrapContent;
                    lineNoLinearLayout.LayoutParameters.Height = ViewGroup.LayoutParams.WrapContent;
                }

                lineNoLinearLayout.AddView(new TravelIcon(Platform.CurrentActivity, routeLink.Line, true));
            }

            TextView towards = (TextView) view.FindViewById(Resource.Id.towards);
            towards.Text = routeLink.GetTowardsText();

            string towardsExtraText = routeLink.GetTowardsExtraText();
            if (!string.IsNullOrEmpty(towardsExtraText))
            {
                TextView towardsExtra = (TextView) view.FindViewById(Resource.Id.towardsExtra);
                towardsExtra.Visibility = ViewStates.Visible;
                // Example: a travel time of "5 min" and extra text "X" give the travel-time label,
                // a space, then "5 min, X".
                towardsExtra.Text = Strings.accessibilityJourneyTravelTime + " " + routeLink.GetTravelTime() + ", " + towardsExtraText.ExchangeBreakingChars();
            }
            else
            {
                TextView towardsExtra = (TextView)view.FindViewById(Resource.Id.towardsExtra);
                towardsExtra.Visibility = ViewStates.Gone;
            }

            LinearLayout notes = view.FindViewById<LinearLayout>(Resource.Id.notes);
            // Each note gets its own inflated cell, and its connector copies this row's track
            // style through _type. The default case matches FillColor. With no notes, the
            // container is hidden.
            if (routeLink.Notes.Count > 0)
            {
                foreach (Note note in routeLink.Notes)
                {
                    View noteView = Platform.CurrentActivity.LayoutInflater.Inflate(Resource.Layout.note_cell, null);
                    noteView.FindViewById<TextView>(Resource.Id.text).Text = note.Text;
                    switch (_type)
                    {
                        case RoutLinkType.Dotted:
                            noteView.FindViewById<View>(Resource.Id.noTextLineConnection).SetBackgroundResource(Resource.Drawable.route_link_line_dotted);
                            break;
                        case RoutLinkType.Layered:
                            noteView.FindViewById<View>(Resource.Id.noTextLineConnection).Background = drawable;
                            break;
                        case RoutLinkType.FillColor:
                            noteView.FindViewById<View>(Resource.Id.noTextLineConnection).SetBackgroundColor(lineFillColor);
                            break;
                        default:
                            noteView.FindViewById<View>(Resource.Id.noTextLineConnection).SetBackgroundColor(lineFillColor);
                            break;
                    }

                    notes.AddView(noteView);
                }
            }
            else
            {
                notes.Visibility = ViewStates.Gone;
            }

            if (routeLink.Deviations.Any())
            {
                // LayoutTransition is used without a null check, so deviations_layout must come
                // with one; enabling Changing lets it animate size changes among its children.
                LinearLayout deviationsLayout = view.FindViewById<LinearLayout>(Resource.Id.deviations_layout);
                var layoutTransition = deviationsLayout.LayoutTransition;
                layoutTransition.EnableTransitionType(LayoutTransitionType.Changing);

                // Banners are added with the highest Severity first; OrderByDescending is stable,
                // so equal severities keep their original order.
                foreach (var deviation in routeLink.Deviations.OrderByDescending(d => d.Severity))
                {
                    var deviationNotification = new DeviationNotification(Platform.CurrentActivity, routeLink.Line.GetLineBackgroundColorCode(), deviation, false);
                    deviationsLayout.AddView(deviationNotification);
                    deviationNotifications.Add(deviationNotification);
                }
            }

            if (routeLink.HasPointsOnRoute())
            {
                var expandButton = view.FindViewById<ImageView>(Resource.Id.buttonExpandPointsOnRoute);
                expandButton.ContentDescription = Strings.accessibilityShowMore;
                var pointsOnRouteView = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutPointsOnRoute);

                // Points on the route work out their own colours instead of reusing the track's.
                // Here the shadow parse and the layer recolouring share one try, so a bad shadow
                // colour leaves both layers with the drawable resource's own colours.
                Color pointFillColor = Color.Black;
                Color pointShadowColor = Color.Black;

                LayerDrawable pointDrawable = (LayerDrawable)Platform.CurrentActivity.GetDrawable(Resource.Drawable.route_link_point_color).Mutate();

                try
                {
                    pointFillColor = Color.ParseColor(routeLink.Line.GetLineBackgroundColorCode().FillColor);
                }
                catch (Java.Lang.IllegalArgumentException)
                {
                    //Color not valid, use default instead
                }
                if (!string.IsNullOrEmpty(routeLink.Line.GetLineBackgroundColorCode().ShadowColor))
                {
                    try
                    {
                        pointShadowColor = Color.ParseColor(routeLink.Line.GetLineBackgroundColorCode().ShadowColor);

                        var back = (GradientDrawable)pointDrawable.FindDrawableByLayerId(Resource.Id.shadowView);
                        var front = (GradientDrawable)pointDrawable.FindDrawableByLayerId(Resource.Id.frontView);

                        back.SetColor(pointShadowColor);
                        front.SetColor(pointFillColor);
                    }
                    catch (Java.Lang.IllegalArgumentException)
                    {
                        //Color not valid, use default instead
                    }
               
                }

                // Every point of a line with a shadow colour shares the single pointDrawable
                // instance as its track background. Without a shadow colour, each point's track
                // and circle get the fill colour.
                foreach (var routeLinkPoint in routeLink.PointsOnRoute)
                {
                    View pointView = Platform.CurrentActivity.LayoutInflater.Inflate(Resource.Layout.point_on_route_cell, null);
                    if (!string.IsNullOrEmpty(routeLink.Line.GetLineBackgroundColorCode().ShadowColor))
                    {
                        pointView.FindViewById<View>(Resource.Id.pointView2).Background = pointDrawable;

                        var semiCircleDrawableBackground =
                            (GradientDrawable)ContextCompat.GetDrawable(Platform.CurrentActivity,
                                Resource.Drawable.has_pointsonroute_backgound).Mutate();
                        semiCircleDrawableBackground.SetStroke(2, pointShadowColor);
                        semiCircleDrawableBackground.SetColor(pointFillColor);
                    }
                    else
                    {
                        pointView.FindViewById<View>(Resource.Id.pointView2).SetBackgroundColor(pointFillColor);
                        ViewCompat.SetBackgroundTintList(pointView.FindViewById<View>(Resource.Id.pointView), ColorStateList.ValueOf(pointFillColor));
                    }

                    TextView arrivalTimePoint = pointView.FindViewById<TextView>(Resource.Id.arrivalTimeText);

                    // Same format as the departure: the scheduled arrival struck through, a space,
                    // then the real-time arrival.
                    if (routeLinkPoint.HasRealTimeArrivalDeviation)
                    {
                        var arrival = routeLinkPoint.GetLocalArrivalTime().ExchangeBreakingChars();
                        SpannableStringBuilder arrivalText = new SpannableStringBuilder(arrival);
                        StrikethroughSpan strikeThrough = new StrikethroughSpan();
                        arrivalText.SetSpan(strikeThrough, 0, arrival.Length, SpanTypes.ExclusiveExclusive);
                        arrivalText.Append(" " + routeLinkPoint.GetLocalArrivalTime(true).ExchangeBreakingChars());
                        arrivalTimePoint.SetText(arrivalText, TextView.BufferType.Editable);
                    }
                    else
                    {
                        arrivalTimePoint.Text = routeLinkPoint.GetLocalArrivalTime();
                    }
                    pointView.FindViewById<TextView>(Resource.Id.stopText).Text = routeLinkPoint.Name;

                    // Only the final point's bottom connector switches to the end-of-line
                    // drawable.
                    if (routeLinkPoint == routeLink.PointsOnRoute.Last())
                    {
                        pointView.FindViewById(Resource.Id.lineConnectionBottom).SetBackgroundResource(Resource.Drawable.end_item_connection_line);
                    }

                    pointsOnRouteView.AddView(pointView);
                }

                // Tapping the line area toggles the points list. Collapsing shows the expand icon
                // and "show more", and expanding shows the collapse icon and "show less". The
                // checked image state marks the collapsed state.
                view.FindViewById<LinearLayout>(Resource.Id.lineView).Click += delegate
                {
                    if (pointsOnRouteView.Visibility == ViewStates.Visible)
                    {
                        expandButton.SetImageResource(Resource.Drawable.ic_expand);
                        expandButton.ContentDescription = Strings.accessibilityShowMore;
                        expandButton.SetImageState(new int[] { Android.Resource.Attribute.StateChecked }, true);
                        pointsOnRouteView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        expandButton.SetImageResource(Resource.Drawable.ic_collapse);
                        expandButton.ContentDescription = Strings.accessibilityShowLess;
                        expandButton.SetImageState(new int[] { -Android.Resource.Attribute.StateChecked }, true);
                        pointsOnRouteView.Visibility = ViewStates.Visible;
                    }
                };

                // Must stay in step with the lineView handler above, since both flip the same
                // list, icon and description.
                expandButton.Click += delegate
                {
                    if (pointsOnRouteView.Visibility == ViewStates.Visible)
                    {
                        expandButton.SetImageResource(Resource.Drawable.ic_expand);
                        expandButton.ContentDescription = Strings.accessibilityShowMore;
                        expandButton.SetImageState(new int[] { Android.Resource.Attribute.StateChecked }, true);
                        pointsOnRouteView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        expandButton.SetImageResource(Resource.Drawable.ic_collapse);
                        expandButton.ContentDescription = Strings.accessibilityShowLess;
                        expandButton.SetImageState(new int[] { -Android.Resource.Attribute.StateChecked }, true);
                        pointsOnRouteView.Visibility = ViewStates.Visible;
                    }
                };
            }
            else
            {
                // Without points on the route, the whole expandable line area is hidden and no
                // click handlers are attached.
                view.FindViewById(Resource.Id.lineView).Visibility = ViewStates.Gone;
            }

            // The root cell must be a ViewGroup that has a LayoutTransition, because both are
            // dereferenced without checks.
            ViewGroup viewGroup = view as ViewGroup;

            var layout = viewGroup.LayoutTransition;
            layout.EnableTransitionType(LayoutTransitionType.Changing);
            return view;
        }
    }
}
