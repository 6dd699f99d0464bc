/*
 * Connects the shared sync, analytics and ticket helpers to Android, and holds static helpers for
 * a private preferences file and for device metadata. The constructor subscribes to the helpers'
 * events and starts the first background syncs. Each sync request is passed on to the matching
 * helper's async sync method. Each failed sync state makes that helper's retry delay longer, up to
 * a cap, waits, and then asks for a new sync only if the helper is still failed. StartUpUserSync
 * must finish setting up bearers before it starts the device certificate work and the user sync.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Systems;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Utilities;
using System;
using System.Collections.Generic;
using Android.OS;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Utilities;
using Constants = PELVARA.App.Portable.Constants;
using PELVARA.App.Portable.Services;
using Log = Android.Util.Log;

namespace PELVARA.App.Droid
{
    /// <summary>
    /// The Application attribute makes Android create this class as the process's application
    /// object, so the constructor's subscriptions exist before any activity runs.
    /// </summary>
    [Application]
    internal class CustomApplication : Application, IApplicationSyncEvents
    {
        /// <summary>
        /// Preference key that InitializeBearers reads to compare the stored build number with the
        /// current one. A missing value reads as -1, which counts as a first launch.
        /// </summary>
        public const string LastBuildVersionStartedKey = "LastBuildVersionStarted";
        public const int ReturnChosenContactNumberRequestCode = 101;
        public static bool ShowGpsSetting = true;
        public static string IntroContinueToMainKey = "IntroContinueToMain";

        /// <summary>
        /// Each field holds the current wait, in milliseconds because it goes to Task.Delay, before
        /// one helper retries after a failed sync. It starts at that helper's configured base,
        /// grows on each failure and goes back to the base on success. It lives on this object, so
        /// it persists across failures for the whole process.
        /// </summary>
        private int _serviceInformationSyncRetryDelay = Constants.Instance.ServiceInformationRetryDelay;
        private int _deviationSyncRetryDelay = Constants.Instance.DeviationRetryDelay;
        private int _favoriteSyncRetryDelay = Constants.Instance.FavoriteRetryDelay;
        private int _travelFundSyncRetryDelay = Constants.Instance.TravelFundRetryDelay;
        private int _ticketSyncRetryDelay = Constants.Instance.TicketRetryDelay;
        /// <summary>
        /// Predefined products use TicketTypeRetryDelay as their base, both here and when the delay
        /// is reset after a success.
        /// </summary>
        private int _predfinedProductsSyncRetryDelay = Constants.Instance.TicketTypeRetryDelay;
        private int _userStatusSyncRetryDelay = Constants.Instance.UserStatusRetryDelay;
        private int _trafficTypeSyncRetryDelay = Constants.Instance.TrafficTypeRetryDelay;

        /// <summary>
        /// Android builds the object through this JNI constructor. All wiring happens here because
        /// an Application subclass gets no earlier hook.
        /// </summary>
        public CustomApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
            // Log, event and user-property requests from the portable analytics helper are routed
            // to the Android handlers below.
            AnalyticsHelper.Instance.SendLogRequested += OnLog;
            AnalyticsHelper.Instance.SendEventRequested += OnSendEventRequested;
            AnalyticsHelper.Instance.SetUserPropertyRequested += OnSetUserPropertyRequested;

            // The sync handlers are attached before the RequestSync calls below, so syncs
            // requested during construction already have subscribers.
            RegisterSyncEvents();
            // Every change of the tickets rebuilds the ticket notifications; from then on they keep
            // themselves up to date through their alarm.
            BellaTicketHelper.Instance.ContentUpdatedEventHandler += (s, e) => Business.TicketNotifications.TicketNotificationIntentService.EnqueueWork(this, new Intent());
            // Predefined products and traffic types are requested without any argument, unlike the
            // user sync in StartUpUserSync, which passes true.
            PredefinedProductsHelper.Instance.RequestSync();
            TrafficTypeHelper.Instance.RequestSync();
            // A constructor cannot await, so deviations are loaded as a task that is not awaited
            // and runs after construction returns.
            DeviationHelper.Instance.GetDeviationsAsync().FireAndForgetSafeAsync(typeof(CustomApplication));
        }

        /// <summary>
        /// The order matters: bearers are awaited first, then the device certificate work and the
        /// user sync are started. InitializeBearers catches its own exceptions, so the user sync is
        /// still requested even when bearer setup failed.
        /// </summary>
        public async Task StartUpUserSync()
        {
            await InitializeBearers();
            // The device certificate needs the bearers; it is created or refreshed in the background.
            AndroidStartupInitializer.Instance.InitializeAsync().FireAndForgetSafeAsync(typeof(CustomApplication));
            BellaUserHelper.Instance.RequestSync(true);
        }

        /// <summary>
        /// Nothing prevents a second call. A repeated += adds the same delegate again, so each sync
        /// and each retry timer would then run twice per event.
        /// </summary>
        public void RegisterSyncEvents()
        {
            // Request events: each goes to the handler that runs the matching helper's async sync,
            // passing on the event's ForceSync flag.
            BellaUserHelper.Instance.SyncRequestedEventHandler += OnUserStatusSyncRequested;
            TravelFundHelper.Instance.SyncRequestedEventHandler += OnTravelFundSyncRequested;
            BellaTicketHelper.Instance.SyncRequestedEventHandler += OnTicketSyncRequested;
            PredefinedProductsHelper.Instance.SyncRequestedEventHandler += OnPredfinedProductsSyncRequested;
            ServiceInformationHelper.Instance.SyncRequestedEventHandler += OnServiceInformationSyncRequested;
            FavoriteHelper.Instance.SyncRequestedEventHandler += OnFavoriteSyncRequested;
            TrafficTypeHelper.Instance.SyncRequestedEventHandler += OnTrafficTypeSyncRequested;

            // State events: these drive logging, the reset of the retry delay and the backoff
            // retries.
            BellaUserHelper.Instance.SyncStateUpdatedEventHandler += OnUserStatusSyncStateUpdated;
            TravelFundHelper.Instance.SyncStateUpdatedEventHandler += OnTravelFundSyncStateUpdated;
            BellaTicketHelper.Instance.SyncStateUpdatedEventHandler += OnTicketSyncStateUpdated;
            PredefinedProductsHelper.Instance.SyncStateUpdatedEventHandler += OnPredfinedProductsSyncStateUpdated;
            ServiceInformationHelper.Instance.SyncStateUpdatedEventHandler += OnServiceInformationSyncStateUpdated;
            FavoriteHelper.Instance.SyncStateUpdatedEventHandler += OnFavoriteSyncStateUpdated;
            TrafficTypeHelper.Instance.SyncStateUpdatedEventHandler += OnTrafficTypeSyncStateUpdated;
        }

        /// <summary>
        /// Sends the platform name "Android" and the installed package's VersionCode, read from the
        /// PackageManager on every request, along with the force flag. ConfigureAwait(false) lets
        /// the sync continue off the UI thread, because nothing after the await needs it.
        /// </summary>
        public async void OnServiceInformationSyncRequested(object sender, SyncRequestedEventArgs eventargs)
        {
            Log.Debug("SYNC", "SyncRequested ServiceInformation");
            int versionCode = PackageManager.GetPackageInfo(PackageName, 0).VersionCode;
            await ServiceInformationHelper.Instance.SyncServiceInformationAsync("Android", versionCode, eventargs.ForceSync).ConfigureAwait(false);
        }

        /// <summary>
        /// Like the other request handlers, this is async void so it can serve as an event handler.
        /// The code raising the event does not wait for the sync to finish.
        /// </summary>
        public async void OnTravelFundSyncRequested(object sender, SyncRequestedEventArgs eventargs)
        {
            Log.Debug("SYNC", "SyncRequested TravelFund");
            await TravelFundHelper.Instance.SyncTravelFundAsync(eventargs.ForceSync).ConfigureAwait(false);
        }

        public async void OnTicketSyncRequested(object sender, SyncRequestedEventArgs eventargs)
        {
            Log.Debug("SYNC", "SyncRequested Tickets");
            // Tickets sync with the caller's ForceSync; a ticket content change then rebuilds
            // notifications through the constructor's subscription.
            await BellaTicketHelper.Instance.SyncTicketsAsync(eventargs.ForceSync).ConfigureAwait(false);
        }

        public async void OnPredfinedProductsSyncRequested(object sender, SyncRequestedEventArgs eventargs)
        {
            Log.Debug("SYNC", "SyncRequested PredfinedProducts");
            await PredefinedProductsHelper.Instance.SyncAsync(eventargs.ForceSync).ConfigureAwait(false);
        }

        public async void OnFavoriteSyncRequested(object sender, SyncRequestedEventArgs eventArgs)
        {
            Log.Debug("SYNC", "SyncRequested Favorites");
            await FavoriteHelper.Instance.SyncFavoritesAsync(eventArgs.ForceSync).ConfigureAwait(false);
        }

        public async void OnTrafficTypeSyncRequested(object sender, SyncRequestedEventArgs eventArgs)
        {
            Log.Debug("SYNC", "SyncRequested TrafficTypes");
            await TrafficTypeHelper.Instance.SyncTrafficTypesAsync(eventArgs.ForceSync).ConfigureAwait(false);
        }

        public async void OnUserStatusSyncRequested(object sender, SyncRequestedEventArgs eventargs)
        {
            Log.Debug("SYNC", "SyncRequested UserStatus");
            // The user sync is reached both from StartUpUserSync and from the retries in
            // OnUserStatusSyncStateUpdated.
            await BellaUserHelper.Instance.SyncUserAsync(eventargs.ForceSync).ConfigureAwait(false);
        }

        /// <summary>
        /// Backoff for service information. Syncing only logs. Succeeded resets the delay. Failed
        /// grows the delay, waits and retries. Any other state value matches no case and is
        /// ignored.
        /// </summary>
        public async void OnServiceInformationSyncStateUpdated(object sender, SyncStateEventArgs eventArgs)
        {
            switch (eventArgs.SyncState)
            {
                case Portable.Business.Enums.SyncState.Syncing:
                    Log.Debug("SYNC", "SyncState ServiceInformation Syncing");
                    break;
                case Portable.Business.Enums.SyncState.Succeeded:
                    Log.Debug("SYNC", "SyncState ServiceInformation Succeded");
                    // A success restores the base delay, so the next run of failures starts from
                    // the short wait again.
                    _serviceInformationSyncRetryDelay = Constants.Instance.ServiceInformationRetryDelay;
                    break;
                case Portable.Business.Enums.SyncState.Failed:
                    Log.Debug("SYNC", "SyncState ServiceInformation Failed");
                    //make syncinterval longer
                    if (_serviceInformationSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent < Constants.Instance.StatusRetryDelayMaxTime)
                    {
                        // The int cast drops the fraction, e.g. 333 * 1.5 = 499.5 becomes 499.
                        _serviceInformationSyncRetryDelay = (int)(_serviceInformationSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent);
                    }
                    else
                    {
                        // Once the cap is reached, this report is sent on every further failure,
                        // not just the first. The exception object is only handed to analytics and
                        // never thrown.
                        AnalyticsHelper.Instance.SendException(GetType(), "Tried to resync serviceInformation so many times it reached max delay. Can be ok, but might be a problem.", new SyncRetryReachedMaxDelayException(), file: "OnServiceInformationSyncStateUpdated");
                    }
                    // Each Failed event starts its own wait, and all of them share the field. Two
                    // failures close together therefore grow the delay twice and lead to two retry
                    // checks.
                    await Task.Delay(_serviceInformationSyncRetryDelay);
                    // The state is checked again after the wait. If a sync has started or
                    // succeeded in the meantime, no extra request is made.
                    if (ServiceInformationHelper.Instance.CurrentSyncState == Portable.Business.Enums.SyncState.Failed)
                        ServiceInformationHelper.Instance.RequestSync();
                    break;
            }
        }

        /// <summary>
        /// Travel fund uses the same backoff steps, with its own field and TravelFundRetryDelay as
        /// the base.
        /// </summary>
        public async void OnTravelFundSyncStateUpdated(object sender, SyncStateEventArgs eventArgs)
        {
            switch (eventArgs.SyncState)
            {
                case Portable.Business.Enums.SyncState.Syncing:
                    Log.Debug("SYNC", "SyncState TravelFund Syncing");
                    break;
                case Portable.Business.Enums.SyncState.Succeeded:
                    Log.Debug("SYNC", "SyncState TravelFund Succeded");
                    _travelFundSyncRetryDelay = Constants.Instance.TravelFundRetryDelay;
                    break;
                case Portable.Business.Enums.SyncState.Failed:
                    Log.Debug("SYNC", "SyncState TravelFund Failed");
                    //make syncinterval longer
                    if (_travelFundSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent < Constants.Instance.StatusRetryDelayMaxTime)
                    {
                        _travelFundSyncRetryDelay = (int)(_travelFundSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent);
                    }
                    else
                    {
                        // The report is sent at the cap while the delay stays at its last value,
                        // so the retries go on at that fixed interval.
                        AnalyticsHelper.Instance.SendException(GetType(), "Tried to resync travelFund so many times it reached max delay. Can be ok, but might be a problem.", new SyncRetryReachedMaxDelayException(), file: "OnTravelFundSyncStateUpdated");
                    }
                    await Task.Delay(_travelFundSyncRetryDelay);
                    if (TravelFundHelper.Instance.CurrentSyncState == Portable.Business.Enums.SyncState.Failed)
                        TravelFundHelper.Instance.RequestSync();
                    break;
            }
        }

        /// <summary>
        /// Ticket sync follows the same backoff, using _ticketSyncRetryDelay and the
        /// TicketRetryDelay base.
        /// </summary>
        public async void OnTicketSyncStateUpdated(object sender, SyncStateEventArgs eventArgs)
        {
            switch (eventArgs.SyncState)
            {
                case Portable.Business.Enums.SyncState.Syncing:
                    Log.Debug("SYNC", "SyncState Ticket Syncing");
                    break;
                case Portable.Business.Enums.SyncState.Succeeded:
                    Log.Debug("SYNC", "SyncState Ticket Succeded");
                    _ticketSyncRetryDelay = Constants.Instance.TicketRetryDelay;
                    break;
                case Portable.Business.Enums.SyncState.Failed:
                    Log.Debug("SYNC", "SyncState Ticket Failed");
                    //make syncinterval longer
                    if (_ticketSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent < Constants.Instance.StatusRetryDelayMaxTime)
                    {
                        _ticketSyncRetryDelay = (int)(_ticketSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent);
                    }
                    else
                    {
                        AnalyticsHelper.Instance.SendException(GetType(), "Tried to resync tickets so many times it reached max delay. Can be ok, but might be a problem.", new SyncRetryReachedMaxDelayException(), file: "OnTicketSyncStateUpdated");
                    }
                    await Task.Delay(_ticketSyncRetryDelay);
                    // BellaTicketHelper is asked to sync again only if it still reports Failed
                    // after the wait.
                    if (BellaTicketHelper.Instance.CurrentSyncState == Portable.Business.Enums.SyncState.Failed)
                        BellaTicketHelper.Instance.RequestSync();
                    break;
            }
        }

        /// <summary>
        /// Predefined products follow the same backoff; their delay is reset with
        /// TicketTypeRetryDelay, the same constant that initializes it.
        /// </summary>
        public async void OnPredfinedProductsSyncStateUpdated(object sender, SyncStateEventArgs eventArgs)
        {
            switch (eventArgs.SyncState)
            {
                case Portable.Business.Enums.SyncState.Syncing:
                    Log.Debug("SYNC", "SyncState PredfinedProducts Syncing");
                    break;
                case Portable.Business.Enums.SyncState.Succeeded:
                    Log.Debug("SYNC", "SyncState PredfinedProducts Succeded");
                    _predfinedProductsSyncRetryDelay = Constants.Instance.TicketTypeRetryDelay;
                    break;
                case Portable.Business.Enums.SyncState.Failed:
                    Log.Debug("SYNC", "SyncState PredfinedProducts Failed");
                    //make syncinterval longer
                    if (_predfinedProductsSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent < Constants.Instance.StatusRetryDelayMaxTime)
                    {
                        _predfinedProductsSyncRetryDelay = (int)(_predfinedProductsSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent);
                    }
                    else
                    {
                        AnalyticsHelper.Instance.SendException(GetType(), "Tried to resync predfinedProducts so many times it reached max delay. Can be ok, but might be a problem.", new SyncRetryReachedMaxDelayException(), file: "OnPredfinedProductsSyncStateUpdated");
                    }
                    await Task.Delay(_predfinedProductsSyncRetryDelay);
                    // The retry calls RequestSync without arguments, the same way the constructor
                    // starts the first sync.
                    if (PredefinedProductsHelper.Instance.CurrentSyncState == Portable.Business.Enums.SyncState.Failed)
                        PredefinedProductsHelper.Instance.RequestSync();
                    break;
            }
        }

        /// <summary>
        /// Favorites use the same backoff, keyed to _favoriteSyncRetryDelay and FavoriteRetryDelay.
        /// </summary>
        public async void OnFavoriteSyncStateUpdated(object sender, SyncStateEventArgs eventArgs)
        {
            switch (eventArgs.SyncState)
            {
                case Portable.Business.Enums.SyncState.Syncing:
                    Log.Debug("SYNC", "SyncState Favorites Syncing");
                    break;
                case Portable.Business.Enums.SyncState.Succeeded:
                    Log.Debug("SYNC", "SyncState Favorites Succeded");
                    _favoriteSyncRetryDelay = Constants.Instance.FavoriteRetryDelay;
                    break;
                case Portable.Business.Enums.SyncState.Failed:
                    Log.Debug("SYNC", "SyncState Favorites Failed");
                    //make syncinterval longer
                    if (_favoriteSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent < Constants.Instance.StatusRetryDelayMaxTime)
                    {
                        _favoriteSyncRetryDelay = (int)(_favoriteSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent);
                    }
                    else
                    {
                        AnalyticsHelper.Instance.SendException(GetType(), "Tried to resync favorites so many times it reached max delay. Can be ok, but might be a problem.", new SyncRetryReachedMaxDelayException(), file: "OnFavoriteSyncStateUpdated");
                    }
                    await Task.Delay(_favoriteSyncRetryDelay);
                    if (FavoriteHelper.Instance.CurrentSyncState == Portable.Business.Enums.SyncState.Failed)
                        FavoriteHelper.Instance.RequestSync();
                    break;
            }
        }

        /// <summary>
        /// User status uses the same backoff. Its retries do not pass the true argument that
        /// StartUpUserSync gives.
        /// </summary>
        public async void OnUserStatusSyncStateUpdated(object sender, SyncStateEventArgs eventArgs)
        {
            switch (eventArgs.SyncState)
            {
                case Portable.Business.Enums.SyncState.Syncing:
                    Log.Debug("SYNC", "SyncState UserStatus Syncing");
                    break;
                case Portable.Business.Enums.SyncState.Succeeded:
                    Log.Debug("SYNC", "SyncState UserStatus Succeded");
                    _userStatusSyncRetryDelay = Constants.Instance.UserStatusRetryDelay;
                    break;
                case Portable.Business.Enums.SyncState.Failed:
                    Log.Debug("SYNC", "SyncState UserStatus Failed");
                    //make syncinterval longer
                    if (_userStatusSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent < Constants.Instance.StatusRetryDelayMaxTime)
                    {
                        _userStatusSyncRetryDelay = (int)(_userStatusSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent);
                    }
                    else
                    {
                        AnalyticsHelper.Instance.SendException(GetType(), "Tried to resync user so many times it reached max delay. Can be ok, but might be a problem.", new SyncRetryReachedMaxDelayException(), file: "OnUserStatusSyncStateUpdated");
                    }
                    await Task.Delay(_userStatusSyncRetryDelay);
                    // The retry only fires if the user helper still reports Failed, so a manual or
                    // startup sync in the meantime prevents it.
                    if (BellaUserHelper.Instance.CurrentSyncState == Portable.Business.Enums.SyncState.Failed)
                        BellaUserHelper.Instance.RequestSync();
                    break;
            }
        }

        /// <summary>
        /// Traffic types use the same backoff, based on TrafficTypeRetryDelay.
        /// </summary>
        public async void OnTrafficTypeSyncStateUpdated(object sender, SyncStateEventArgs eventArgs)
        {
            switch (eventArgs.SyncState)
            {
                case Portable.Business.Enums.SyncState.Syncing:
                    Log.Debug("SYNC", "SyncState TrafficType Syncing");
                    break;
                case Portable.Business.Enums.SyncState.Succeeded:
                    Log.Debug("SYNC", "SyncState TrafficType Succeded");
                    _trafficTypeSyncRetryDelay = Constants.Instance.TrafficTypeRetryDelay;
                    break;
                case Portable.Business.Enums.SyncState.Failed:
                    Log.Debug("SYNC", "SyncState TrafficType Failed");
                    //make syncinterval longer
                    if (_trafficTypeSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent < Constants.Instance.StatusRetryDelayMaxTime)
                    {
                        _trafficTypeSyncRetryDelay = (int)(_trafficTypeSyncRetryDelay * Constants.Instance.StatusRetryDelayIncreasePercent);
                    }
                    else
                    {
                        AnalyticsHelper.Instance.SendException(GetType(), "Tried to resync trafficTypes so many times it reached max delay. Can be ok, but might be a problem.", new SyncRetryReachedMaxDelayException(), file: "OnTrafficTypeSyncStateUpdated");
                    }
                    await Task.Delay(_trafficTypeSyncRetryDelay);
                    if (TrafficTypeHelper.Instance.CurrentSyncState == Portable.Business.Enums.SyncState.Failed)
                        TrafficTypeHelper.Instance.RequestSync();
                    break;
            }
        }

        /// <summary>
        /// Decides from the stored build number whether this is a first launch or an upgrade, then
        /// lets BearerService create bearers if needed. Every exception, including a non-numeric
        /// build string from GetDeviceMetadata, is reported and swallowed.
        /// </summary>
        private async Task InitializeBearers()
        {
            try
            {
                // -1 is returned when the key is missing or reading it throws, which lands in the
                // first-launch branch.
                int lastBuildStarted = GetIntPreference(LastBuildVersionStartedKey, -1);
                // Worked example: a stored value of -1 or 0 counts as a first launch. Because -1
                // also differs from any current build number, a first launch is always treated as
                // an upgrade too.
                bool isFirstLaunch = lastBuildStarted <= 0;
                // Worked example: stored 120 and current 121 gives a later launch that is an
                // upgraded one; stored 121 and current 121 gives no upgrade.
                bool isAppUpgradedSinceLastLaunch = lastBuildStarted != GetDeviceMetadata().AppBuildNo;
                // On a first launch every SecureStorage entry is removed before bearers are
                // created, so nothing stored earlier is reused.
                if (isFirstLaunch) SecureStorage.RemoveAll();
                // The device id is read only on later launches; a first launch passes null to
                // CreateBearersIfNeededAsync.
                var deviceId = !isFirstLaunch ? DeviceIdManager.GetDeviceId() : null;

                await BearerService.CreateBearersIfNeededAsync(isAppUpgradedSinceLastLaunch, deviceId);
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(GetType(), "Could not init bearers in CustomApplication", e, file: "InitializeBearers");
            }
        }

        private void OnSetUserPropertyRequested(object sender, AnalyticsUserPropertyEventArgs ev)
        {
            try
            {
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(GetType(), "Could not set Firebase UserProperty", e, file: "OnSetUserPropertyRequested");
            }
        }

        /// <summary>
        /// Sends the analytics helper's log messages to the Android debug log, keeping their tag.
        /// </summary>
        private void OnLog(object sender, LogMessageEventArgs e)
        {
            Log.Debug(e.Tag, e.Message);
        }

        private void OnSendEventRequested(object sender, AnalyticsEventArgs ev)
        {
            // Each parameter becomes a string entry in the bundle. A failing parameter, for
            // example one with a null value that throws on ToString, is reported and skipped, and
            // the loop goes on with the rest.
            Bundle bundle = new Bundle();
            foreach (KeyValuePair<AnalyticsConstants.Parameter, object> parameter in ev.Parameters)
            {
                try
                {
                    bundle.PutString(parameter.Key.ToFireBaseString(), parameter.Value.ToString());
                }
                catch (Exception e)
                {
                    AnalyticsHelper.Instance.SendException(GetType(), "Could not add parameter to Firebase event", e, file: "OnSendEventRequested");
                }
            }

            try
            {
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(GetType(), "Could not send Firebase event", e, file: "OnSendEventRequested");
            }
        }

        /// <summary>
        /// Opens the private file "ULApp" through Application.Context, so the static helpers below
        /// work without an instance, and every one of them reads and writes the same file.
        /// </summary>
        private static ISharedPreferences InitializeSharedPreferences()
        {
            return Application.Context.GetSharedPreferences("ULApp", FileCreationMode.Private);
        }

        /// <summary>
        /// Commit writes synchronously. The method returns false only when an exception was thrown,
        /// because the boolean that Commit returns is discarded.
        /// </summary>
        public static bool SetBooleanPreference(string key, bool value = true)
        {
            try
            {
                ISharedPreferences sharedPref = InitializeSharedPreferences();
                ISharedPreferencesEditor editor = sharedPref.Edit();
                editor.PutBoolean(key, value);
                editor.Commit();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing key and a failed read both give false, so callers cannot tell them apart.
        /// </summary>
        public static bool GetBooleanPreference(string key)
        {
            try
            {
                ISharedPreferences sharedPref = InitializeSharedPreferences();
                return sharedPref.GetBoolean(key, false);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes synchronously with Commit; true means only that no exception occurred.
        /// </summary>
        public static bool SetStringPreference(string key, string value)
        {
            try
            {
                ISharedPreferences sharedPref = InitializeSharedPreferences();
                ISharedPreferencesEditor editor = sharedPref.Edit();
                editor.PutString(key, value);
                editor.Commit();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing key and a failed read both give an empty string; use the overload below to
        /// choose a different fallback.
        /// </summary>
        public static string GetStringPreference(string key)
        {
            try
            {
                ISharedPreferences sharedPref = InitializeSharedPreferences();
                return sharedPref.GetString(key, string.Empty);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The caller's default is used both when the key is absent and when reading it throws.
        /// </summary>
        public static string GetStringPreference(string key, string defaultValue)
        {
            try
            {
                ISharedPreferences sharedPref = InitializeSharedPreferences();
                return sharedPref.GetString(key, defaultValue);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Stores an int with a synchronous Commit; a thrown exception is the only thing that gives
        /// false.
        /// </summary>
        public static bool SetIntPreference(string key, int value)
        {
            try
            {
                ISharedPreferences sharedPref = InitializeSharedPreferences();
                ISharedPreferencesEditor editor = sharedPref.Edit();
                editor.PutInt(key, value);
                editor.Commit();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// InitializeBearers reads LastBuildVersionStartedKey through this method with -1 as the
        /// default.
        /// </summary>
        public static int GetIntPreference(string key, int defaultValue)
        {
            try
            {
                ISharedPreferences sharedPref = InitializeSharedPreferences();
                return sharedPref.GetInt(key, defaultValue);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Unlike the setters, the result here is Commit's own success value, and an exception also
        /// gives false.
        /// </summary>
        public static bool RemovePreferenceKey(string key)
        {
            try
            {
                ISharedPreferences sharedPref = InitializeSharedPreferences();
                ISharedPreferencesEditor editor = sharedPref.Edit();
                editor.Remove(key);
                return editor.Commit();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get device metadata object that helps the app gather device details
        /// </summary>
        /// <returns>A deviceMetadata object with many helpful data</returns>
        public static DeviceMetadata GetDeviceMetadata()
        {
            // A new object is built on each call from the current device and app info. int.Parse
            // throws FormatException if the build string is not a whole number, so callers have to
            // be ready for that, as InitializeBearers is.
            DeviceMetadata customDeviceMetadata = new DeviceMetadata
            {
                ModelName = DeviceInfo.Model,
                OS = DeviceInfo.Platform.ToString(),
                OSVersion = DeviceInfo.VersionString,
                AppVersionName = AppInfo.VersionString,
                AppBuildNo = int.Parse(AppInfo.BuildString),
            };

            return customDeviceMetadata;
        }
    }
}
