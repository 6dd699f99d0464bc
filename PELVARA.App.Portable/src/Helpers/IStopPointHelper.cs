/*
 * Declares stop point search in two forms: the model overload returns no data and is observed
 * through SearchState and the events, while the query overload returns results directly and takes
 * a CancellationToken.
 */
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// Searching is value 0, so a default StopPointSearchState reads as Searching.
/// </summary>
public enum StopPointSearchState
{
    Searching,
    Success,
    Failed
}

public interface IStopPointHelper
{
    StopPointSearchState SearchState { get; }
    event EventHandler? JourneySearchSearching;
    event EventHandler<StopPointSearchFailedEventArgs> JourneySearchFailed;

    void CancelSearch();
    Task SearchForStopPointsAsync(StopPointSearchModel model);
    Task<List<StopPointV3>> SearchForStopPointsAsync(string query, bool stopsOnly, CancellationToken ct);
    Task<StopPointWithDeparturesV4?> GetStopPointAsync(int id);
    Task<List<StopPointWithMapData>> StopPointMapData();
}
