/*
 * Hosts the travel tab: a map, plus a button area that shows either the journey/stop search button
 * or the saved-journey button. A TravelMapHolder wraps the GoogleMap only once OnMapReady runs.
 * Journeys requested before then are kept in _deferDrawJourney and drawn on ready. Live vehicle
 * data comes from the RealtimeMapHelper singleton, with events and connection tied to
 * OnStart/OnStop. JourneyHelper handlers are added in OnCreateView and removed in OnDestroy. Which
 * button is visible is always recomputed from JourneyHelper.Instance.SavedJourney after resume,
 * save, click and close or expiry.
 */
using Android.Gms.Maps;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using Microsoft.AppCenter.Analytics;
using System;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.App.Droid.Cards;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Tabs;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO;
using ULCore = PELVARA.App.Portable.Business;

namespace PELVARA.App.Droid.Tabs
{
    public class TravelTabFragment : BaseTabFragment, IOnMapReadyCallback
    {
        /// <summary>
        /// This is null until OnMapReady runs and null again after OnDestroy. Drawing paths check
        /// it before use.
        /// </summary>
        private TravelMapHolder _mapHolder;
        private MapView _mapView;
        /// <summary>
        /// Holds the journey asked for before the map was ready. A newer request replaces it.
        /// </summary>
        private Portable.Business.Entities.Journey _deferDrawJourney;
        private SearchJourneyOrStopButton _searchJourneyOrStopButton;
        private ShowSavedJourneyButton _showSavedJourneyButton;
        /// <summary>
        /// This flag blocks repeated saved-journey clicks for two seconds.
        /// </summary>
        private bool _savedJourneyClicked;

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.fragment_tab_travel, container, false);

            _searchJourneyOrStopButton = rootView.FindViewById<SearchJourneyOrStopButton>(Resource.Id.tab_travel_search_journey_or_stop_button);
            _searchJourneyOrStopButton.SearchClickedEventHandler += StartJourneySearchButton_StartJourneySelected;

            _showSavedJourneyButton = rootView.FindViewById<ShowSavedJourneyButton>(Resource.Id.tab_travel_show_saved_journey_button);
            _showSavedJourneyButton.SavedJourneyClickedEventHandler += OnSavedJourneyClicked;

            // Removing before adding keeps a recreated view from registering the same handler
            // twice. Removing a handler that is absent does nothing.
            JourneyHelper.Instance.JourneySearchSaveEventHandler -= OnJourneySaved;
            JourneyHelper.Instance.JourneySearchSaveEventHandler += OnJourneySaved;

            _showSavedJourneyButton.SavedJourneyClosedEventHandler -= OnSavedJourneyClosedOrExpired;
            _showSavedJourneyButton.SavedJourneyClosedEventHandler += OnSavedJourneyClosedOrExpired;

            JourneyHelper.Instance.ExpirationTimerElapsedEventHandler -= OnSavedJourneyClosedOrExpired;
            JourneyHelper.Instance.ExpirationTimerElapsedEventHandler += OnSavedJourneyClosedOrExpired; 

            SetSearchOrShowSavedJourney();

            _mapView = rootView.FindViewById<MapView>(Resource.Id.travel_tab_mapview_id);
            // MapView needs its host's lifecycle calls forwarded. OnResume, OnPause and OnDestroy
            // below do the same. GetMapAsync later calls OnMapReady.
            _mapView.OnCreate(savedInstanceState);
            _mapView.GetMapAsync(this);
            return rootView;
        }

        /// <summary>
        /// Live subscriptions are dropped and the map is cleared without awaiting either. View?.
        /// skips the announcement when the view is already gone, such as when a timer fires late.
        /// </summary>
        private void OnSavedJourneyClosedOrExpired(object sender, EventArgs e)
        {
            RealtimeMapHelper.Instance.UnsubscribeFromAllJourneysAsync().FireAndForgetSafeAsync(typeof(TravelTabFragment));
            ClearMapAndJourney().FireAndForgetSafeAsync(typeof(TravelTabFragment));
            View?.AnnounceForAccessibility(Strings.accessibilitySavedJourneyClosed);
            SetSearchOrShowSavedJourney();
        }

        /// <summary>
        /// The first click sets the guard, and a background task clears it after 2000 ms. For
        /// example, clicks at 0 ms and 800 ms open one card, and a click at 2100 ms opens another.
        /// A null journey opens nothing, but the buttons are still refreshed.
        /// </summary>
        private void OnSavedJourneyClicked(object sender, Portable.Business.Entities.Journey journey)
        {
            if(!_savedJourneyClicked)
            {
                _savedJourneyClicked = true;
                Task.Run(async () =>
                {
                    await Task.Delay(2000);
                    _savedJourneyClicked = false;
                });

                try
                {
                    if (journey != null)
                    {
                        NavigationManager.Show(new JourneyDescriptionCardFragment(journey, false), true, false);
                    }
                }
                catch (System.Exception ex)
                {
                    AnalyticsHelper.Instance.SendException(typeof(TravelTabFragment), "There was an error showing the saved journey", ex, false, nameof(OnSavedJourneyClicked));
                    NavigationManager.ShowErrorModal(Strings.errorUnknown);
                }

                SetSearchOrShowSavedJourney();
            }
        }

        private void OnMapNeedUpdate(object sender, JourneyCancellableEventArgs journeyEventArgs)
        {
            // Forwards the helper's cancellable update. Before the map is ready, the journey is
            // deferred and the token is not kept.
            LoadJourney(journeyEventArgs.Journey, journeyEventArgs.CancellationToken);
        }

        public async Task CenterCameraOnCurrentPosition()
        {
            await _mapHolder.CenterCameraOnCurrentPosition();
        }

        private void OnDataReceived(object sender, RealtimeMapDataReceivedEventArgs e)
        {
            try
            {
                // The null-conditional call ignores vehicle data that arrives before the map is
                // ready or after it is destroyed.
                _mapHolder?.DrawBusOnMap(e);
            } catch(System.Exception)
            {
                // We do not want the app to crash but the error is not severe, so let's just catch and continue to fail silently
                // At the time of writing removing this breaks the moving bugs on the map
            }
        }
        public override void OnStop()
        {
            base.OnStop();
            // Handlers are removed before disconnecting, so no further data reaches the map once
            // the tab stops.
            RealtimeMapHelper.Instance.DataReceived -= OnDataReceived;
            RealtimeMapHelper.Instance.NeedMapUpdateEventHandler -= OnMapNeedUpdate;
            RealtimeMapHelper.Instance.DisconnectAsync().FireAndForgetSafeAsync(typeof(TravelTabFragment));
        }

        public override void OnStart()
        {
            base.OnStart();
            RealtimeMapHelper.Instance.DataReceived += OnDataReceived;
            RealtimeMapHelper.Instance.NeedMapUpdateEventHandler += OnMapNeedUpdate;
            // Connect and resume run on the thread pool in that order. A failure is only reported
            // to analytics, and nothing here retries it.
            Task.Run(async () =>
            {
                try
                {
                    await RealtimeMapHelper.Instance.ConnectAsync();
                    await RealtimeMapHelper.Instance.ResumeAsync();
                }
                catch (System.Exception e)
                {
                    AnalyticsHelper.Instance.SendException(typeof(TravelTabFragment), "Unknown error occured when trying to Connect/Resume RealTimeMapHelper", e, false, nameof(OnStart));
                }
            });
        }

        public override void OnResume()
        {
            base.OnResume();
            _mapView.OnResume();
            // Refreshes both button states, since a search or journey may have changed while the
            // tab was paused.
            _searchJourneyOrStopButton.UpdateSearchOrStopTab();
            SetSearchOrShowSavedJourney();
        }

        public override void OnPause()
        {
            _mapView.OnPause();
            base.OnPause();
        }

        public override void OnDestroy()
        {
            // Disconnects, stops the map timer and destroys the map view. Nulling the holder makes
            // later callbacks skip drawing, and the JourneyHelper handlers added in OnCreateView
            // are removed.
            RealtimeMapHelper.Instance.DisconnectAsync().FireAndForgetSafeAsync(typeof(TravelTabFragment));
            _mapHolder?.StopTimer();
            _mapView?.OnDestroy();

            _mapHolder = null;
            _showSavedJourneyButton?.DestroyTimer();
            JourneyHelper.Instance.JourneySearchSaveEventHandler -= OnJourneySaved;
            JourneyHelper.Instance.ExpirationTimerElapsedEventHandler -= OnSavedJourneyClosedOrExpired;
            
            base.OnDestroy();
        }

        /// <summary>
        /// Creates and initializes the holder, then draws either the deferred journey or, if none,
        /// the saved journey. The saved journey is drawn only when no card is showing. In both
        /// cases it subscribes to live data with a fresh token from NavigationManager.
        /// </summary>
        public async void OnMapReady(GoogleMap googleMap)
        {
            _mapHolder = new TravelMapHolder(googleMap, Resources);
            await _mapHolder.InitializeAsync();

            if (_deferDrawJourney != null)
            {
                try
                {
                    var ct = NavigationManager.GetTokenForMapUpdate();
                    _mapHolder.DrawJourneyRoute(_deferDrawJourney);
                    await RealtimeMapHelper.Instance.SubscribeToJourneyAsync(_deferDrawJourney, ct);
                    // The deferred journey is cleared only after a successful subscription. On
                    // cancellation or error it stays set.
                    _deferDrawJourney = null;
                }
                catch(OperationCanceledException)
                {
                    // No need to do anything. Cancellations are by design
                    return; 
                }
                catch(System.Exception ex)
                {
                    AnalyticsHelper.Instance.SendException(typeof(TravelTabFragment), "Unknown error occured when trying to SubscribeToJourney with deferred journey", ex, false, nameof(OnMapReady));
                }
            } else if (JourneyHelper.Instance.SavedJourney != null && NavigationManager.CurrentCard == null)
            {
                // Map is getting initialized after Search has been shown, show route.
                // Check current card is null to not draw journey if SearchDescriptionModalCard is showing
                try
                {
                    var ct = NavigationManager.GetTokenForMapUpdate();
                    _mapHolder.DrawJourneyRoute(JourneyHelper.Instance.SavedJourney);
                    await RealtimeMapHelper.Instance.SubscribeToJourneyAsync(JourneyHelper.Instance.SavedJourney, ct);
                }
                catch (OperationCanceledException)
                {
                    // No need to do anything. Cancellations are by design
                }
                catch (System.Exception ex)
                {
                    AnalyticsHelper.Instance.SendException(typeof(TravelTabFragment), "Unknown error occured when trying to SubscribeToJourney with deferred journey", ex, false, nameof(OnMapReady));
                }
            }
        }

        private void OnJourneySaved(object sender, EventArgs e)
        {
            SetSearchOrShowSavedJourney();
        }

        /// <summary>
        /// Exactly one of the two buttons is visible. A saved journey also tells the saved-journey
        /// button to refresh itself.
        /// </summary>
        private void SetSearchOrShowSavedJourney()
        {
            if(JourneyHelper.Instance.SavedJourney == null)
            {
                _searchJourneyOrStopButton.Visibility = ViewStates.Visible;
                _showSavedJourneyButton.Visibility = ViewStates.Gone;
            }
            else
            {
                _searchJourneyOrStopButton.Visibility = ViewStates.Gone;
                _showSavedJourneyButton.Visibility = ViewStates.Visible;
                _showSavedJourneyButton.OnJourneySaved();
            }
        }

        private void StartJourneySearchButton_StartJourneySelected(object sender, EventArgs e)
        {
            NavigationManager.Show(new SearchStopPointCardFragment(Configurations.SearchStops), true, false);
        }

        /// <summary>
        /// Draws at once if the map exists. Otherwise it stores the journey, replacing any earlier
        /// one, and the token is dropped, since OnMapReady takes its own.
        /// </summary>
        public void LoadJourney(Portable.Business.Entities.Journey journey, CancellationToken? ct = null)
        {
            if (_mapHolder != null)
            {
                _mapHolder.DrawJourneyRoute(journey, ct);
            } else
            {
                _deferDrawJourney = journey;
            }
        }

        /// <summary>
        /// Before the map is ready, this completes without loading anything.
        /// </summary>
        public async Task LoadStopPointAsync(JourneyPoint point, CancellationToken? ct = null)
        {
            if (_mapHolder != null)
                await _mapHolder.LoadStopPointAsync(point, ct);
        }
        /// <summary>
        /// The traffic line is fetched even when no map exists, and is drawn only if the holder is
        /// present. Cancellation is ignored, and other failures are reported to analytics and end
        /// the call quietly.
        /// </summary>
        public async Task LoadLineAsync(Line line, string routeLinkKey, int activeStopPointId, CancellationToken? ct = null)
        {
            try
            {
                var trafficLine = await LineHelper.Instance
                    .GetTrafficLineAsync(line.LineNo, routeLinkKey);

                if (_mapHolder != null)
                    await _mapHolder.DrawLineAsync(line, trafficLine,
                        activeStopPointId,
                        true,
                        ct);
            } catch(OperationCanceledException)
            {
                // No need to do anything. Cancellations are by design
            }
            catch (System.Exception e)
            {
                AnalyticsHelper.Instance.SendException(typeof(LineHelper), "Failed to get line coordinates from server", e, false, nameof(LoadLineAsync));
                return;
            }
        }

        /// <summary>
        /// Without a map this does nothing. Otherwise it resets the holder's last journey key to
        /// null and removes the map graphics on the main thread.
        /// </summary>
        public async Task ClearMapAndJourney()
        {
            if(_mapHolder != null)
            {
                _mapHolder.LastJourneyKey = null;
                await _mapHolder.RemoveMapGraphicsOnMainThreadAsync();
            }
        }
    }
}
