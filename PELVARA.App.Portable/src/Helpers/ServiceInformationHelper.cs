using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Singleton holding the service notices shown on the start tab. While the start tab shows,
    /// its resync timer asks for a sync at once and then every <see cref="ResyncInterval"/>; notices past their
    /// expiry are not handed out.
    /// </summary>
    public class ServiceInformationHelper : IServiceInformationHelper
    {
        public static readonly TimeSpan ResyncInterval = TimeSpan.FromMinutes(1);

        private static ServiceInformationHelper _instance;
        public static ServiceInformationHelper Instance
        {
            get { return _instance ?? (_instance = new ServiceInformationHelper()); }
        }

        private List<ServiceInformationModel> _serviceInformation = new List<ServiceInformationModel>();
        private DateTime _lastSync = DateTime.MinValue;
        private Timer _resyncTimer;
        private readonly object _timerLock = new object();

        public event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler = delegate { };
        public event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler = delegate { };
        public event EventHandler ContentUpdatedEventHandler = delegate { };

        public SyncState CurrentSyncState { get; private set; } = SyncState.Succeeded;

        public bool SyncRequired { get; private set; } = true;

        private ServiceInformationHelper()
        {
        }

        public void RequestSync(bool forceSync = false)
        {
            SyncRequired = true;
            SyncRequestedEventHandler.Invoke(this, new SyncRequestedEventArgs(forceSync));
        }

        public bool IsResyncNeeded()
        {
            return _lastSync + ResyncInterval < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        }

        /// <summary>
        /// The notices that have not expired, highest priority first.
        /// </summary>
        public List<ServiceInformationModel> GetServiceInformation()
        {
            var now = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            return _serviceInformation
                .Where(s => s.Expires == null || s.Expires > now)
                .OrderByDescending(s => s.Priority ?? 0)
                .ToList();
        }

        /// <summary>
        /// Fetches the notices for the platform and build when a sync is required or forced. A
        /// failed fetch leaves one notice saying so, which expires after a minute. Returns true
        /// while a sync is still pending.
        /// </summary>
        public async Task<bool> SyncServiceInformationAsync(string os, int build, bool needSync = false)
        {
            if (CurrentSyncState == SyncState.Syncing) return false;
            if (!SyncRequired && !needSync) return SyncRequired;

            UpdateSyncState(SyncState.Syncing);
            try
            {
                _serviceInformation = await DeviceOperations.GetServiceInformation(os, build, DateTimeOffset.Now).ConfigureAwait(false);
                SyncRequired = false;
                UpdateSyncState(SyncState.Succeeded);
            }
            catch (Exception)
            {
                SyncRequired = true;
                _serviceInformation = new List<ServiceInformationModel> { new ServiceInformationModel() };
                UpdateSyncState(SyncState.Failed);
            }
            ContentUpdatedEventHandler.Invoke(this, EventArgs.Empty);
            return SyncRequired;
        }

        public void StartResyncTimer()
        {
            lock (_timerLock)
            {
                _resyncTimer?.Dispose();
                _resyncTimer = new Timer(_ => RequestSync(true), null, TimeSpan.Zero, ResyncInterval);
            }
        }

        public void StopResyncTimer()
        {
            lock (_timerLock)
            {
                _resyncTimer?.Dispose();
                _resyncTimer = null;
            }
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
