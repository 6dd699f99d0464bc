using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Singleton holding the traffic types (bus, train, ...) from the backend, which the journey
    /// search offers as filters. The list is kept in memory and synced again once a day.
    /// </summary>
    public class TrafficTypeHelper : ISyncableHelper, IObservableContentHelper
    {
        private static readonly TimeSpan Expiration = TimeSpan.FromDays(1);

        private static TrafficTypeHelper _instance;
        public static TrafficTypeHelper Instance
        {
            get { return _instance ?? (_instance = new TrafficTypeHelper()); }
        }

        private List<TrafficType> _trafficTypes = new List<TrafficType>();
        private DateTime _lastSync = DateTime.MinValue;

        public event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler = delegate { };
        public event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler = delegate { };
        public event EventHandler ContentUpdatedEventHandler = delegate { };

        public SyncState CurrentSyncState { get; private set; } = SyncState.Succeeded;

        public bool SyncRequired { get; private set; } = true;

        private TrafficTypeHelper()
        {
        }

        public void RequestSync(bool forceSync = false)
        {
            SyncRequired = true;
            SyncRequestedEventHandler.Invoke(this, new SyncRequestedEventArgs(forceSync));
        }

        public bool IsResyncNeeded()
        {
            return _lastSync + Expiration < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        }

        /// <summary>
        /// The traffic types a journey search can be limited to: all but walking. Asks for a sync
        /// when the list is stale and returns what is held meanwhile.
        /// </summary>
        public List<TrafficType> GetTrafficTypesForJourneySearch()
        {
            if (IsResyncNeeded()) RequestSync();
            return _trafficTypes.Where(t => !t.IsWalk).ToList();
        }

        /// <summary>
        /// Fetches the traffic types when a sync is required or forced. Returns true while a sync
        /// is still pending (it failed), false when done or not needed.
        /// </summary>
        public async Task<bool> SyncTrafficTypesAsync(bool forceSync = false)
        {
            if (CurrentSyncState == SyncState.Syncing) return false;
            if (!SyncRequired && !forceSync) return SyncRequired;

            UpdateSyncState(SyncState.Syncing);
            try
            {
                var trafficTypes = await TrafficTypeOperations.GetTrafficTypes().ConfigureAwait(false);
                _trafficTypes = trafficTypes.Select(t => (TrafficType)t).ToList();
                SyncRequired = false;
                UpdateSyncState(SyncState.Succeeded);
                ContentUpdatedEventHandler.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                SyncRequired = true;
                AnalyticsHelper.Instance.SendException(GetType(), "Could not sync traffic types", e, false, nameof(SyncTrafficTypesAsync));
                UpdateSyncState(SyncState.Failed);
            }
            return SyncRequired;
        }

        private void UpdateSyncState(SyncState syncState)
        {
            CurrentSyncState = syncState;
            if (syncState == SyncState.Succeeded)
                _lastSync = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            SyncStateUpdatedEventHandler.Invoke(this, new SyncStateEventArgs(syncState));
        }
    }
}
