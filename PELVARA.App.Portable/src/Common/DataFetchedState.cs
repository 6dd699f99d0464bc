namespace PELVARA.App.Portable.Common
{
    /// <summary>
    /// The outcome a DataFetchEventArgs reports: data arrived, or the data was wiped.
    /// </summary>
    public enum DataFetchedState
    {
        Succeded,
        Wiped,
    }
}
