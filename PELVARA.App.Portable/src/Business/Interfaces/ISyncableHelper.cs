using System;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.CustomEventArgs;

namespace PELVARA.App.Portable.Business.Interfaces
{
    /// <summary>
    /// A helper that syncs its data from the backend. RequestSync raises SyncRequestedEventHandler;
    /// the application answers by running the helper's sync, which sets CurrentSyncState (Syncing,
    /// then Succeeded or Failed) and raises SyncStateUpdatedEventHandler.
    /// </summary>
    public interface ISyncableHelper
    {
        event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler;

        event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler;

        SyncState CurrentSyncState { get; }

        bool SyncRequired { get; }

        void RequestSync(bool forceSync = false);

        bool IsResyncNeeded();
    }
}
