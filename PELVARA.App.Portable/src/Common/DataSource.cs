namespace PELVARA.App.Portable.Common
{
    /// <summary>
    /// Where reported data came from.
    /// </summary>
    public enum DataSource
    {
        Repository,
        Backend,
        Manual,
    }
}
