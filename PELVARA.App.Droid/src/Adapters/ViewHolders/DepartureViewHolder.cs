/*
 * Shows one departure from a stop in a RecyclerView row: traffic type image, line icon, countdown,
 * stop name, destination, and optional deviation and note panels, plus a spoken description for
 * screen readers. Bind rebuilds every dynamic part of the row from a StopPointDeparture and stores
 * the spoken description. SetSelected then styles the row as the currently shown line and adds a
 * prefix to that description. Taps go through OnItemClick, which reports the layout position and
 * leaves the selection change to listeners. Because Bind resets the description, SetSelected has
 * to be called after Bind to keep the selected prefix.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Views.Travel;
using PELVARA.App.Droid.Utilities.Custom;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    /// <summary>
    ///     A ViewHolder describes an item view and metadata about its place within the RecyclerView.
    /// </summary>
    public class DepartureViewHolder : RecyclerView.ViewHolder
    {
        private readonly LinearLayout _departureInfoRow;
        private readonly LinearLayout _mainLayout;
        private readonly LinearLayout _deviationLayout;
        private readonly LinearLayout _notesLayout;
        private readonly Android.Content.Context _context;

        private readonly TextView _destinationInfo;
        private readonly TextView _departureTimeInfo;
        private readonly TextView _departureStopInfo;
        private readonly View _dividerBottom;
        private readonly View _dividerTop;

        /// <summary>
        /// Mirrors the last SetSelected call. OnItemClick uses it to announce a line change only
        /// when the tapped row is not already selected.
        /// </summary>
        private bool _selected;

        public int JourneyNo { get; internal set; }

        /// <summary>
        /// Built in Bind and reused by SetSelected, which adds or drops the selected prefix around
        /// it.
        /// </summary>
        private string _contentDescription;

        public DepartureViewHolder(Android.Content.Context context, View itemView) : base(itemView)
        {
            _context = context;

            _mainLayout = itemView.FindViewById<LinearLayout>(Resource.Id.departurecard_mainlayout);
            _departureInfoRow = itemView.FindViewById<LinearLayout>(Resource.Id.departurecard_infolayout);
            _departureTimeInfo = itemView.FindViewById<TextView>(Resource.Id.departurecard_timeinfotext);
            _departureStopInfo = itemView.FindViewById<TextView>(Resource.Id.departurecard_stopinfo);
            _destinationInfo = itemView.FindViewById<TextView>(Resource.Id.departurecard_destinationtext);
            _dividerBottom = itemView.FindViewById<View>(Resource.Id.departurecard_dividerview);
            _dividerTop = itemView.FindViewById<View>(Resource.Id.departurecard_dividerview_top);
            _deviationLayout = itemView.FindViewById<LinearLayout>(Resource.Id.departurecard_deviationlayout);
            _notesLayout = itemView.FindViewById<LinearLayout>(Resource.Id.departurecard_noteslayout);
            // The click is attached once per holder. The position comes from LayoutPosition at
            // click time, so it stays correct after recycling.
            itemView.Click += OnItemClick;
        }

        public event System.EventHandler<int> DepartureClickEventHandler = (a, b) => { };

        private void OnItemClick(object s, System.EventArgs e)
        {
            if(!_selected)
                _mainLayout.AnnounceForAccessibility(Portable.Strings.accessibilityShownLineChanged);

            // The holder does not change its own selection. Listeners receive the position and are
            // expected to call SetSelected.
            DepartureClickEventHandler?.Invoke(this, base.LayoutPosition);
        }

        public void SetSelected(bool selected)
        {
            _selected = selected;

            if (selected)
            {
                _mainLayout.ContentDescription = Portable.Strings.accessibilityCurrentlyShownLine + ": " + _contentDescription;
            }
            else
            {
                _mainLayout.ContentDescription = _contentDescription;
            }

            // Invisible rather than Gone keeps the space the dividers take up, so the row height
            // does not jump when the selection changes.
            _dividerBottom.Visibility = _selected ? ViewStates.Invisible : ViewStates.Visible;
            _dividerTop.Visibility = _selected ? ViewStates.Invisible : ViewStates.Visible;
            _mainLayout.AddBorder(_selected ? 8 : 0, Resource.Color.bellgray_alpha06, Resource.Color.white);

            // 15 is in dp and is scaled by the screen density. At density 2.0 the side padding is
            // 30 pixels; when the row is not selected it is 0.
            var selectedPadding = (int)(_selected ? 15 * Android.App.Application.Context.Resources.DisplayMetrics.Density : 0);
            _mainLayout.SetPadding(selectedPadding, 0, selectedPadding, 0);
        }

        public void Bind(Portable.Business.Entities.StopPointDeparture departure)
        {
            // The info row is cleared and refilled on each Bind, so icons from a previously bound
            // departure do not pile up.
            _departureInfoRow.RemoveAllViews();

            _destinationInfo.Text = $"{Portable.Strings.BusstopcardTraveltowardsLabel} {departure.Line.Towards}";

            var trafficType = departure.Line.TrafficType;
            var resource = trafficType.GetTrafficTypeDrawableId();

            AddTrafficTypeDrawable(resource);

            // The order of the AddView calls sets the order in the row: traffic type image, then
            // line icon, then the countdown text added further down.
            _departureInfoRow.AddView(new TravelIcon(_context, departure.Line, false));

            _departureTimeInfo.Text = departure.RealTimeDepartureIfExistsOrElseDefaultDeparture().ToDepartureCountdown();

            // The strikethrough is set for cancelled departures and cleared otherwise, so a recycled
            // row does not keep it.
            if (departure.Line.IsCancelled)
                _departureTimeInfo.SetBackgroundResource(Resource.Drawable.backgroundstrikethrough);
            else
                _departureTimeInfo.SetBackgroundResource(0);

            _departureStopInfo.Text = departure.GetStopLocationName();

            // When the line number is the default value, the train number is used instead, so
            // trains still get a number in the spoken description.
            var trafficTypeNo = departure.Line.LineNo == default ? departure.Line.TrainNo : departure.Line.LineNo;
            // The spoken text follows the visible content in reading order: traffic type and
            // number, destination, countdown and stop name.
            _contentDescription = $"{trafficType.Name} {trafficTypeNo}: {Portable.Strings.BusstopcardTraveltowardsLabel} {departure.Line.Towards}. {departure.RealTimeDepartureIfExistsOrElseDefaultDeparture().ToDepartureCountdown()} {Portable.Strings.SharedFromLabel} {departure.GetStopLocationName()}";

            _mainLayout.ContentDescription = _contentDescription;

            _departureInfoRow.AddView(_departureTimeInfo);

            _deviationLayout.RemoveAllViews();
            // Deviation notices appear only when the disturbance feature flag is on and the
            // departure has at least one. In every other case the panel is hidden.
            if (Portable.Constants.Instance.IsSPICDisturbanceInfoEnabled)
            {
                if (departure.Deviations.Any())
                {
                    _deviationLayout.Visibility = ViewStates.Visible;

                    // The most severe deviations are added first, so they appear at the top of the
                    // panel.
                    foreach (var deviation in departure.Deviations.OrderByDescending(d => d.Severity))
                    {
                        var deviationView = new DeviationNotification(
                            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity, 
                            departure.Line.GetLineBackgroundColorCode(), deviation, true);
                        _deviationLayout.AddView(deviationView);
                    }
                }
                else
                {
                    _deviationLayout.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                _deviationLayout.Visibility = ViewStates.Gone;
            }

            _notesLayout.RemoveAllViews();

            if (departure.Notes.Any())
            {
                _notesLayout.Visibility = ViewStates.Visible;

                foreach (var note in departure.Notes)
                {
                    // Each note gets its own inflated view with its separator line hidden. The
                    // layout was emptied first, so a recycled row shows only this departure's
                    // notes.
                    var view = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.LayoutInflater.Inflate(Resource.Layout.view_departure_note, null);
                    view.FindViewById<Android.Widget.TextView>(Resource.Id.note_text).Text = note.Text;
                    view.FindViewById<View>(Resource.Id.separator_line).Visibility = ViewStates.Gone;
                    _notesLayout.AddView(view);
                }
            }
            else
            {
                _notesLayout.Visibility = ViewStates.Gone;
            }
        }

        private void AddTrafficTypeDrawable(int resourceId)
        {
            // The image is as wide as its content and fills the row height.
            var resource = new AppCompatImageView(_context)
            {
                LayoutParameters = new Android.Views.ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent)
            };
            resource.SetImageResource(resourceId);
            _departureInfoRow.AddView(resource);
        }
    }
}
