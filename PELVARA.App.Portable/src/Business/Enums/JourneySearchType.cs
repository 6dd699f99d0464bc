namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// A new search for the earliest journeys, or a search for more results after the last one.
    /// </summary>
    public enum JourneySearchType
    {
        ForEarliestJourney,
        ForMoreResults,
    }
}
