/*
 * Home tab showing service information messages in a RecyclerView, a search button that leads to
 * the stop search, and an optional travel fund button. Service information comes from
 * ServiceInformationHelper: OnShow forces a sync, OnResume subscribes to its updates and starts
 * its resync timer, and OnPause unsubscribes and stops the timer. The subscription and the timer
 * therefore live only while the fragment is resumed. LoadServiceInformation refreshes the adapter
 * on the main thread and also stops the timer whenever the Start tab is no longer current.
 */
using System;

using Android.OS;
using Android.Views;

using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Framework.Tabs;
using PELVARA.App.Droid.Framework.Views;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Helpers;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Cards;

using AndroidX.Core.App;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Tabs
{
    public class StartTabFragment : BaseTabFragment
    {
        private RecyclerView _serviceInformationRecyclerView;
        private SearchJourneyOrStopButton _searchJourneyOrStopButton;
        private ServiceInformationRecyclerAdapter _serviceInformationRecyclerAdapter;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.StartTab, container, false);

            _searchJourneyOrStopButton = v.FindViewById<SearchJourneyOrStopButton>(Resource.Id.SearchJourneyOrStopButton);

            _searchJourneyOrStopButton.SearchClickedEventHandler += OnStartJourneySearchButtonClicked;

            var travelFund = v.FindViewById<TravelFundButton>(Resource.Id.TravelFund);
            // Hidden first and shown only when the travel fund flag is on, so the layout's own
            // visibility setting has no effect.
            travelFund.Visibility = ViewStates.Gone;
            if (PELVARA.App.Portable.Constants.Instance.IsTravelFundEnabled)
            {
                travelFund.Visibility = ViewStates.Visible;
                travelFund.Click += (o, e) =>
                {
                    NavigationManager.Show(new TravelFundCardFragment(), true, false);
                };
            }

            _serviceInformationRecyclerView = v.FindViewById<RecyclerView>(Resource.Id.ServiceInformation);
            _serviceInformationRecyclerAdapter = new ServiceInformationRecyclerAdapter();
            _serviceInformationRecyclerView.SetAdapter(_serviceInformationRecyclerAdapter);
            _serviceInformationRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));

            var margin = new MarginItemDecoration(30);
            _serviceInformationRecyclerView.AddItemDecoration(margin);

            return v;
        }

        private void OnServiceInformationUpdated(object sender, EventArgs e)
        {
            LoadServiceInformation();
        }

        public override async void OnShow()
        {
            // Waits for a sync that names the platform "Android" and passes the installed
            // package's version code; the remaining steps run only after it completes.
            await ServiceInformationHelper.Instance.SyncServiceInformationAsync("Android", Context.PackageManager.GetPackageInfo(Context.PackageName, 0).VersionCode, true);
            // Then requests a further sync, passing false as its flag.
            ServiceInformationHelper.Instance.RequestSync(false);

            LoadServiceInformation();
            ServiceInformationHelper.Instance.StartResyncTimer();

            base.OnShow();
        }

        private void LoadServiceInformation()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var serviceInformation = ServiceInformationHelper.Instance.GetServiceInformation();
                _serviceInformationRecyclerAdapter.UpdateServiceInfo(serviceInformation);

				// By the time this posted work runs the user may have left the Start tab, e.g.
				// after a slow sync in OnShow, so the resync timer is stopped here instead of
				// running for a hidden tab.
				if((Tab)((MainActivity)Platform.CurrentActivity).NavigationManager.GetCurrentTab != Tab.Start)
				{
					ServiceInformationHelper.Instance.StopResyncTimer();
				}
			});
        }

        public override void OnResume()
        {
            base.OnResume();

			// Any failure while resuming is reported to analytics instead of crashing the tab.
			try
			{
				_serviceInformationRecyclerAdapter.ViewActive = true;

				// Paired with the removal in OnPause, so the handler is attached at most once per
				// resume.
				ServiceInformationHelper.Instance.ContentUpdatedEventHandler += OnServiceInformationUpdated;

				LoadServiceInformation();

				ServiceInformationHelper.Instance.StartResyncTimer();

				_searchJourneyOrStopButton.UpdateSearchOrStopTab();
			}
			catch(Exception ex)
			{
				AnalyticsHelper.Instance.SendException(typeof(StartTabFragment), "Something went wrong resuming startTabFragment", ex, false, nameof(OnResume));
			}
        }
        
        public override void OnPause()
        {
            base.OnPause();

            _serviceInformationRecyclerAdapter.ViewActive = false;

            ServiceInformationHelper.Instance.ContentUpdatedEventHandler -= OnServiceInformationUpdated;

            ServiceInformationHelper.Instance.StopResyncTimer();
        }

        void OnStartJourneySearchButtonClicked(object sender, EventArgs e)
        {
            // Switches to the Travel tab before pushing the stop search card, which is configured
            // with Configurations.SearchStops.
            NavigationManager.ChangeTabTo(Tab.Travel);

            NavigationManager.Show(new SearchStopPointCardFragment(Configurations.SearchStops), true, false);
        }
    }
}
