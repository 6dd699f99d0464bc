using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    /// <summary>
    /// Raised when a sync is requested; ForceSync asks for a sync even when the data is still fresh.
    /// </summary>
    public class SyncRequestedEventArgs : EventArgs
    {
        public bool ForceSync { get; }

        public SyncRequestedEventArgs(bool forceSync)
        {
            ForceSync = forceSync;
        }
    }
}
