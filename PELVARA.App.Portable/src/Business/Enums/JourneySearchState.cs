namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// Where the journey search stands.
    /// </summary>
    public enum JourneySearchState
    {
        Idle,
        Searching,
        Succeeded,
        Failed,
    }
}
