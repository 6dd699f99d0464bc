/*
 * Provides a search control with two radio tabs, journeys and stops, plus a search area whose icon
 * and text follow the selected tab. The choice is kept in Configurations.SearchStops, so it is
 * shared with other code and restored whenever the view's visibility changes. Clicking the search
 * area only raises SearchClickedEventHandler; the caller reads Configurations.SearchStops to
 * decide what to search.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class SearchJourneyOrStopButton : LinearLayout
    {
        private TextView _textView;
        private ImageView _imageView;
        private RadioGroup _tabSelector;
        private LinearLayout _searchButton;

        public event EventHandler SearchClickedEventHandler = delegate { };

        public SearchJourneyOrStopButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.search_stop_button, this, true);

            _textView = FindViewById<TextView>(Resource.Id.searchStopButtonText);
            _imageView = FindViewById<ImageView>(Resource.Id.seachStopButtonIcon);
            _tabSelector = FindViewById<RadioGroup>(Resource.Id.searchbuttons_tabSelector);
            _searchButton = FindViewById<LinearLayout>(Resource.Id.search_button);
            // Tab labels are set here from the strings, overriding any text in the layout.
            var tabJourneys = FindViewById<RadioButton>(Resource.Id.searchbuttons_journey_tab);
            tabJourneys.Text = Strings.SharedChoosesearchjourneyButton;
            var tabStops = FindViewById<RadioButton>(Resource.Id.searchbuttons_stop_tab);
            tabStops.Text = Strings.SharedChoosesearchstopButton;

            tabJourneys.Click += OnTabSwitch;
            tabStops.Click += OnTabSwitch;
            _searchButton.Click += OnSearchClick;

            // Selects the tab that matches the stored setting, so the view starts in the last used
            // mode.
            UpdateSearchOrStopTab();
        }

        private void OnSearchClick(object sender, EventArgs e)
        {
            SearchClickedEventHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The tab's position in the radio group picks the mode: an odd index means stops, so the
        /// journeys tab at index 0 gives false and the stops tab at index 1 gives true.
        /// </summary>
        private void OnTabSwitch(object sender, EventArgs e)
        {
            var button = sender as RadioButton;
            int index = _tabSelector.IndexOfChild(button);
            Configurations.SearchStops = index % 2 != 0;
            SetLayoutTabIndex();
        }

        /// <summary>
        /// Updates only the icon and label of the search area; checking the radio tab is done in
        /// UpdateSearchOrStopTab.
        /// </summary>
        private void SetLayoutTabIndex()
        {
            if (Configurations.SearchStops)
            {
                _imageView.SetImageResource(Resource.Drawable.busstop0);
                _textView.Text = Strings.SharedStartsearchstopButton;
            }
            else
            {
                _imageView.SetImageResource(Resource.Drawable.search_journey);
                _textView.Text = Strings.SharedStartsearchjourneyButton;
            }
        }

        protected override void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);
            // Reapplies the stored mode each time visibility changes, so a change made by another
            // view shows up here.
            UpdateSearchOrStopTab();
        }

        public void UpdateSearchOrStopTab()
        {
            _tabSelector = FindViewById<RadioGroup>(Resource.Id.searchbuttons_tabSelector);

            // Maps the setting back to a child index, 1 for stops and 0 for journeys, the inverse
            // of OnTabSwitch; the group needs at least two children for this to work.
            int tabToSelect = Configurations.SearchStops ? 1 : 0;
            int TabId = _tabSelector.GetChildAt(tabToSelect).Id;
            _tabSelector.Check(TabId);

            SetLayoutTabIndex();
        }
    }
}
