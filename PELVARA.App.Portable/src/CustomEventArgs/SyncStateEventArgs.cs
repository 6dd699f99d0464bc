using System;
using PELVARA.App.Portable.Business.Enums;

namespace PELVARA.App.Portable.CustomEventArgs
{
    /// <summary>
    /// Raised by a sync helper each time its <see cref="SyncState"/> changes.
    /// </summary>
    public class SyncStateEventArgs : EventArgs
    {
        public SyncState SyncState { get; }

        public SyncStateEventArgs(SyncState syncState)
        {
            SyncState = syncState;
        }
    }
}
