/*
 * Keeps an in-memory list of the saved favorite journeys, reloaded from local storage and enriched
 * with next-departure, cancellation and deviation data from the journey backend. Readers call
 * GetFavorites, which returns the cached list at once and at most raises SyncRequestedEventHandler
 * when the cache is stale. The refresh itself runs in SyncFavoritesAsync, which this class never
 * calls itself. Storing or deleting a favorite writes storage, sends an analytics event and marks
 * a sync as required. Line watchers are filled by searching journeys on each active weekday and
 * keeping the unique line and direction pairs.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Networking;
using System.Linq.Expressions;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Formatters;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Helpers;

public class FavoriteHelper : IFavoriteHelper
{
    /// <summary>
    /// Creates the instance on first access; the constructor is private, so this is the only way to
    /// get one.
    /// </summary>
    public static IFavoriteHelper Instance => _instance ?? (_instance = new FavoriteHelper());

    /// <summary>
    /// Each event starts with an empty delegate, so raising it never meets a null invocation list;
    /// ContentUpdatedEventHandler is invoked without a null check and depends on this.
    /// </summary>
    public event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler = delegate { };

    public event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler = delegate { };

    public SyncState CurrentSyncState { get; private set; }

    /// <summary>
    /// Set by RequestSync and by a failed sync, and cleared only after SyncFavoritesAsync has
    /// published a fresh list.
    /// </summary>
    public bool SyncRequired { get; private set; }

    public event EventHandler<Favorite> LineExtractionEventHandler = delegate { };

    public event EventHandler ContentUpdatedEventHandler = delegate { };

    /// <summary>
    /// Minimum gap between two sync requests made from GetFavorites.
    /// </summary>
    public TimeSpan FavoriteRetryDelay = new(0, 0, 15);

    /// <summary>
    /// Replaced as a whole by SyncFavoritesAsync rather than edited, so callers of GetFavorites
    /// hold whichever list was current when they asked.
    /// </summary>
    private List<Favorite> _cachedFavorites;

    /// <summary>
    /// Starts at DateTime.MinValue, so the first GetFavorites call always passes the retry check.
    /// </summary>
    private DateTime _lastSyncRequested;

    private FavoriteHelper()
    {
        _cachedFavorites = [];
        // Starting with SyncRequired true makes the first sync load favorites from storage, since
        // the cache begins empty.
        CurrentSyncState = SyncState.Succeded;
        SyncRequired = true;
        LocationHelper.Instance.ContentUpdatedEventHandler += OnLocationUpdated;
    }

    private static IFavoriteHelper _instance;

    public List<Favorite> GetFavorites()
    {
        // Throttles requests: with a request at 10:00:00 and the 15 second delay, a call at
        // 10:00:10 only returns the cache, and a call at 10:00:16 requests again.
        if ((IsResyncNeeded() || SyncRequired) && _lastSyncRequested + FavoriteRetryDelay < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted)
        {
            _lastSyncRequested = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            RequestSync();
        }

        return _cachedFavorites;
    }

    public async Task<int> StoreAsync(Favorite newFavorite)
    {
        var chosenId = newFavorite.Id;
        // The entity is saved under a predicate on its current Id, and the returned id is compared
        // with it below.
        var favoriteId = await StorageManager.Instance.Favorites.SaveAsync(newFavorite,
           expression: x => x.Id == chosenId)
           .ConfigureAwait(false);

        // Not awaited; line extraction catches and reports its own failures, so the save result is
        // returned without waiting for journey searches.
        ExtractLineIdsFromFavorite(newFavorite).FireAndForgetSafeAsync(GetType());

        try
        {
            // An unchanged id is reported as an edit of an existing favorite, any other id as a
            // newly added one.
            if (chosenId == favoriteId)
                AnalyticsHelper.Instance.SendEvent(AnalyticsBuilder.Events.Favorite.Edit(newFavorite));
            else
                AnalyticsHelper.Instance.SendEvent(AnalyticsBuilder.Events.Favorite.Add(newFavorite));
        }
        catch (Exception exception)
        {
            AnalyticsHelper.Instance.SendException(GetType(), "Could not send event for storing favorite", exception, false, nameof(StoreAsync));
        }

        RequestSync();

        return favoriteId;
    }

    /// <summary>
    /// Refreshes each line watcher whose LastSyncDate is older than LineWatcherDaysToExpiration
    /// days. With 7 days, a watcher synced 8 days ago is searched again and one synced 3 days ago
    /// is skipped. Every failure ends up in the outer catch, so one failing watcher stops the later
    /// ones and no event is raised.
    /// </summary>
    private async Task ExtractLineIdsFromFavorite(Favorite favorite)
    {
        try
        {
            var model = new JourneySearchModel(true);
            model.UpdateModel(favorite);
            var needUpdateWatchers = false;

            foreach (var lineWatcher in favorite.LineWatchers)
            {
                try
                {
                    if (lineWatcher.LastSyncDate < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.AddDays(-Constants.Instance.LineWatcherDaysToExpiration))
                    {
                        needUpdateWatchers = true;
                        // The sync date is moved forward before searching; only the generic catch
                        // below puts it back, so the three rethrown exception types leave it
                        // updated.
                        lineWatcher.LastSyncDate = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
                        var linesInSearch = new List<WatchedLine>();

                        foreach (var day in lineWatcher.GetActiveDays())
                        {
                            // Searches on the date GetNextWeekday gives for that weekday, at the
                            // watcher's From time of day.
                            model.SearchDate = TimeFormatter.GetNextWeekday(TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.Date, day) + lineWatcher.From;
                            var searchModel = await model.ToJourneySearchNew();
                            searchModel.BeforeLimit = 0;
                            searchModel.AfterLimit = 9;
                            var journeys = await JourneyOperations.SearchJourney(searchModel);

                            // Route links with line number 0 are skipped; the other lines are
                            // deduplicated after all days are searched.
                            linesInSearch.AddRange(journeys.SelectMany(j => j.RouteLinks.Where(x => x.Line.LineNo != 0)
                                .Select(rl => new WatchedLine() { LineNumber = rl.Line.LineNo, JourneyDirection = rl.Line.JourneyDirection }).ToList()));
                        }
                        
                        // Replaces the watched lines completely, so a watcher with no active days
                        // ends up with an empty list.
                        lineWatcher.WatchedLines = FilterAsUniqueWatchedLines(linesInSearch);
                    }
                }
                catch (PermissionException)
                {
                    throw;
                }
                catch (FeatureNotEnabledException)
                {
                    throw;
                }
                catch (BackendErrorException)
                {
                    throw;
                }
                catch
                {
                    lineWatcher.ResetSyncDate();
                    throw;
                }
            }

            // Raised only when at least one watcher was actually refreshed.
            if (needUpdateWatchers)
                LineExtractionEventHandler?.Invoke(this, favorite);
        }
        catch (Exception e)
        {
            Console.WriteLine($"Line extraction failed: {e}");
            AnalyticsHelper.Instance.SendException(GetType(), "Line extraction failed", e, false, nameof(ExtractLineIdsFromFavorite));
        }
    }

    /// <summary>
    /// Keeps the first entry of each LineNumber and JourneyDirection pair in order of first
    /// appearance, e.g. (4,A), (4,B), (4,A) becomes (4,A), (4,B).
    /// </summary>
    public List<WatchedLine> FilterAsUniqueWatchedLines(List<WatchedLine> linesInSearch)
    {
        var uniqueWatchedLines = linesInSearch
        .GroupBy(m => new { m.LineNumber, m.JourneyDirection })
        .Select(group => group.First())
        .ToList();
        return uniqueWatchedLines;
    }

    public IList<WatchedLine> ExtractAllUniqueWatchedLines()
    {
        // Distinct compares with WatchedLine's own equality, not the two fields used in
        // FilterAsUniqueWatchedLines; the result reflects the cache, so it is empty before the
        // first sync.
        return _cachedFavorites
            .SelectMany(favorite => GetLineNumbersForFavorite(favorite))
            .Distinct()
            .ToList();
    }

    private IEnumerable<WatchedLine> GetLineNumbersForFavorite(Favorite favorite)
    {
        return favorite.LineWatchers
            .SelectMany(x => x.WatchedLines);
    }

    public async Task<int> StoreAsync(SaveFavoriteModel favoriteModel)
    {
        return await StoreAsync(favoriteModel.ToEntity());

    }

    public async Task<int> DeleteAsync(int id)
    {
        try
        {
            // The analytics event is sent before the row is deleted; a failure in lookup, event or
            // delete is reported and swallowed.
            var favorite = await StorageManager.Instance.Favorites.FirstOrDefaultAsync(f => f.Id == id).ConfigureAwait(false);
            if (favorite != null)
            {
                AnalyticsHelper.Instance.SendEvent(AnalyticsBuilder.Events.Favorite.Remove(favorite));
                await StorageManager.Instance.Favorites.DeleteAsync(f => f.Id == id).ConfigureAwait(false);
            }
        }
        catch (Exception exception)
        {
            AnalyticsHelper.Instance.SendException(GetType(), "Could not send event for favorite remove", exception, false, nameof(DeleteAsync));
        }

        // The sync is requested and the id returned whether or not a stored favorite with that id
        // existed.
        RequestSync();

        return id;
    }

    public async Task<Favorite> GetStoredFavoriteAsync(Favorite favorite)
    {
        // Matches on EqualSearch instead of Id, so it finds a stored favorite with the same search
        // even when the ids differ; null when none matches.
        return (await StorageManager.Instance.Favorites.AllAsync()
            .ConfigureAwait(false))
            .FirstOrDefault(f => f.EqualSearch(favorite));
    }

    public async Task<Favorite> GetStoredFavoriteAsync(int favoriteId)
    {
        return await StorageManager.Instance.Favorites.FirstOrDefaultAsync(f => f.Id == favoriteId)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Builds one request per favorite that needs a resync, or per favorite when forceSync is set,
    /// sends them in a single backend call and writes the results onto the same Favorite objects.
    /// Returns how many favorites were updated, 0 when nothing was requested or the call failed.
    /// </summary>
    private async Task<int> GetFavoritesWithDisturbanceInfoAsync(List<Favorite> favorites, bool forceSync)
    {
        var favoriteInfoRequests = new List<FavoriteInfoRequestV4>();
        foreach (var favorite in favorites)
        {
            if (!favorite.IsResyncNeeded() && !forceSync)
                continue;

            var favoriteInfoRequest = favorite.ToFavoriteInfoRequest();

            // A current-position endpoint is sent as latitude and longitude, each formatted by
            // ToInvariantCultureString and joined with an underscore.
            if (favorite.FromPointType == JourneyPointType.MyPosition)
            {
                try
                {
                    var location = await LocationHelper.Instance.GetLocationAsync();
                    favorite.PositionUnavailable = false;
                    favoriteInfoRequest.FromId = $"{location.Latitude.ToInvariantCultureString()}_{location.Longitude.ToInvariantCultureString()}";
                }
                catch (Exception exception)
                {
                    // Missing permission or disabled location marks the favorite and skips it, so
                    // no request is sent for it; any other error is reported and the request keeps
                    // its original FromId.
                    if (exception is PermissionException or FeatureNotEnabledException)
                    {
                        favorite.PositionUnavailable = true;
                        continue;
                    }
                    AnalyticsHelper.Instance.SendException(GetType(), "Unknown error occured when Getting location", exception, false, nameof(GetFavoritesWithDisturbanceInfoAsync));
                }
            }

            // A favorite with both ends at the current position fetches the location twice, and a
            // success here sets PositionUnavailable back to false.
            if (favorite.ToPointType == JourneyPointType.MyPosition)
            {
                try
                {
                    var location = await LocationHelper.Instance.GetLocationAsync();
                    favorite.PositionUnavailable = false;
                    favoriteInfoRequest.ToId = $"{location.Latitude.ToInvariantCultureString()}_{location.Longitude.ToInvariantCultureString()}";
                }
                catch (Exception exception)
                {
                    if (exception is PermissionException or FeatureNotEnabledException)
                    {
                        favorite.PositionUnavailable = true;
                        continue;
                    }
                    AnalyticsHelper.Instance.SendException(GetType(), "Unknown error occured when Getting location", exception, false, nameof(GetFavoritesWithDisturbanceInfoAsync));
                }
            }

            favoriteInfoRequests.Add(favoriteInfoRequest);
        }

        var updated = 0;
        if (favoriteInfoRequests.Count > 0)
        {
            try
            {
                var favInfos = await JourneyOperations.GetFavoriteInfo(favoriteInfoRequests);
                foreach (var favoriteInfo in favInfos)
                {
                    // Results are matched by favorite id; an id with no matching favorite is
                    // ignored.
                    var favorite = favorites.FirstOrDefault(f => f.Id == favoriteInfo.FavoriteId);
                    if (favorite != null)
                    {
                        favorite.HasDisturbance = favoriteInfo.HasDepartureDeviations;
                        favorite.NextDeparture = favoriteInfo.DepartureDateTime;
                        // DateTime.MinValue in the reply is read as "no departure found".
                        favorite.HasDeparture = favoriteInfo.DepartureDateTime != DateTime.MinValue;
                        favorite.NextRealTimeDeparture = favoriteInfo.RealTimeDepartureDateTime;
                        favorite.HasRealTimeDeviation = favoriteInfo.HasRealTimeDepartureDeviation;
                        favorite.IsCancelled = favoriteInfo.IsCancelled;
                        favorite.LastSync = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
                        updated++;
                    }
                }
            }
            catch (ServiceCallFailedException)
            {
                // Do nothing, we already log the exception in the service caller
            }
            catch (Exception exception)
            {
                // A ServiceCallFailedException wrapped as the inner exception is not reported
                // again; other failures are.
                var innerServiceCallFailedException = exception.InnerException as ServiceCallFailedException;
                if (innerServiceCallFailedException == null && exception is not ServiceCallFailedException)
                {
                    AnalyticsHelper.Instance.SendException(GetType(), "Failed to sync favorites", exception, false, nameof(GetFavoritesWithDisturbanceInfoAsync));
                }
            }
        }

        return updated;
    }

    public async Task<bool> SyncFavoritesAsync(bool needSync = false)
    {
        // A sync already in progress makes this return false at once, the same value as a
        // successful sync.
        if (CurrentSyncState == SyncState.Syncing)
            return false;

        if (SyncRequired | needSync)
        {
            try
            {
                // Refresh the new synced favorite from the database
                UpdateSyncState(SyncState.Syncing);

                // Reloads from storage and carries over the backend values from the previous list,
                // matched by EqualSearch, so favorites keep their last departure data until the
                // backend answers.
                List<Favorite> newFavorites = (await StorageManager.Instance.Favorites.AllAsync().ConfigureAwait(false)).ToList();
                var oldFavorites = _cachedFavorites;
                foreach (var favorite in newFavorites)
                {
                    // Copy cached values from previous state to prevent loss of synced data
                    var oldFavorite = oldFavorites.FirstOrDefault(f => f.EqualSearch(favorite));
                    if (oldFavorite != null)
                    {
                        favorite.HasDisturbance = oldFavorite.HasDisturbance;
                        favorite.NextDeparture = oldFavorite.NextDeparture;
                        favorite.HasDeparture = oldFavorite.HasDeparture;
                        favorite.NextRealTimeDeparture = oldFavorite.NextRealTimeDeparture;
                        favorite.HasRealTimeDeviation = oldFavorite.HasRealTimeDeviation;
                        favorite.IsCancelled = oldFavorite.IsCancelled;
                        favorite.LastSync = oldFavorite.LastSync;
                    }
                }

                try
                {
                    // needSync becomes forceSync here, so a forced sync queries every favorite and
                    // a normal one only the stale ones.
                    await GetFavoritesWithDisturbanceInfoAsync(newFavorites, needSync);
                    var deviations = await DeviationHelper.Instance.GetDeviationsAsync(false);
                    UpdateDeviationInformation(newFavorites, deviations);
                }
                catch (Exception exception)
                {
                    //Some error occured, report it.
                    AnalyticsHelper.Instance.SendException(GetType(), "Could not load deviations", exception, false, nameof(SyncFavoritesAsync));
                    // On failure the storage data is still published and listeners notified before
                    // rethrowing, so the outer catch marks the sync as failed and required.
                    _cachedFavorites = newFavorites;
                    ContentUpdatedEventHandler.Invoke(this, new EventArgs());
                    throw;
                }

                _cachedFavorites = newFavorites;
                ContentUpdatedEventHandler.Invoke(this, new EventArgs());

                SyncRequired = false;

                UpdateSyncState(SyncState.Succeded);
            }
            catch (Exception)
            {
                SyncRequired = true;
                UpdateSyncState(SyncState.Failed);
            }
        }

        // True means the sync failed or was neither required nor requested; false means it
        // succeeded or another sync was running.
        return SyncRequired;
    }

    public bool IsResyncNeeded()
    {
        // False for an empty cache, so GetFavorites then depends only on SyncRequired.
        return _cachedFavorites.Any(c => c.IsResyncNeeded());
    }

    /// <summary>
    /// Only marks the cache dirty and notifies listeners; forceSync is passed on to them, not used
    /// here.
    /// </summary>
    public void RequestSync(bool forceSync = false)
    {
        SyncRequired = true;
        SyncRequestedEventHandler?.Invoke(this, new SyncRequestedEventArgs(forceSync));
    }

    protected void UpdateSyncState(SyncState syncState)
    {
        CurrentSyncState = syncState;
        SyncStateUpdatedEventHandler?.Invoke(this, new SyncStateEventArgs(syncState));
    }

    /// <summary>
    /// A location change requests a sync only when some cached favorite uses the current position
    /// at either end.
    /// </summary>
    private void OnLocationUpdated(object sender, EventArgs e)
    {
        var containsLocationOption = _cachedFavorites.Any(f => f.FromPointType == JourneyPointType.MyPosition || f.ToPointType == JourneyPointType.MyPosition);
        if (containsLocationOption)
        {
            AnalyticsHelper.Instance.SendLog("FAVORITE", "Location changed");
            RequestSync();
        }
    }

    public async Task SyncFavoriteLineWatchersAsync()
    {
        // Runs sequentially over the list current at the start; each extraction handles its own
        // errors, so the loop continues after a failure, and favorites without watchers are
        // skipped.
        foreach (var favorite in _cachedFavorites)
        {
            if (favorite.LineWatchers.Any())
                await ExtractLineIdsFromFavorite(favorite);
        }
    }

    public IList<FavoriteLineWatcher> GetAllLineWatchers()
    {
        return _cachedFavorites.SelectMany(favorite => favorite.LineWatchers).ToList();
    }

    /// <summary>
    /// Adds every deviation that matches a favorite's line watchers to that favorite, checking each
    /// favorite against each deviation.
    /// </summary>
    public void UpdateDeviationInformation(List<Favorite> newFavorites, List<Deviation> deviations)
    {
        foreach (var favorite in newFavorites)
        {
            foreach (var deviation in deviations)
            {
                if (deviation.MatchesWatchers(favorite.LineWatchers))
                {
                    favorite.DeviationsMatchedByWatchers.Add(deviation);
                }
            }
        }
    }

}
