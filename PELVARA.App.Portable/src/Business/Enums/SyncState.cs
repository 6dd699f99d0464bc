namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// State of a helper's sync with the backend: Syncing while it runs, then Succeeded or Failed.
    /// </summary>
    public enum SyncState
    {
        Succeeded,
        Syncing,
        Failed,

        /// <summary>
        /// The spelling the portable helpers use; the same value as <see cref="Succeeded"/>.
        /// </summary>
        Succeded = Succeeded,
    }
}
