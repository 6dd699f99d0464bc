using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// Singleton holding the traffic deviations: fetched from the backend, stored, and served from
/// memory while fresh. When the backend cannot be reached the stored deviations are served.
/// </summary>
public class DeviationHelper : IObservableContentHelper
{
    private static DeviationHelper _instance;
    public static DeviationHelper Instance
    {
        get { return _instance ?? (_instance = new DeviationHelper()); }
    }

    private readonly TimeSpan _experation = new TimeSpan(0, 5, 0);
    private List<Deviation>? _cachedDeviations;
    private DateTime _lastSync;

    public event EventHandler ContentUpdatedEventHandler = delegate { };

    private DeviationHelper()
    {
        NotificationHelper.Instance.DisturbanceInfoSyncEventHandler += OnDisturbanceInfoSyncRequested;
    }

    /// <summary>
    /// The deviations; from the backend when forceSync is set or the last fetch is older than five
    /// minutes, else from memory.
    /// </summary>
    public async Task<List<Deviation>> GetDeviationsAsync(bool forceSync = true)
    {
        if (!forceSync && _cachedDeviations != null && _lastSync + _experation > TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted)
            return _cachedDeviations;

        try
        {
            var deviations = (await JourneyOperations.GetDeviations().ConfigureAwait(false))
                .Select(json => (Deviation)json)
                .Where(deviation => deviation != null)
                .ToList();

            await StorageManager.Instance.Deviations.SyncAsync(deviations).ConfigureAwait(false);
            _cachedDeviations = deviations;
            _lastSync = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception e)
        {
            if (e is not ServiceCallFailedException && e is not BackendErrorException)
                AnalyticsHelper.Instance.SendException(typeof(DeviationHelper), "Failed to sync deviations", e, false, nameof(GetDeviationsAsync));
            _cachedDeviations ??= await StorageManager.Instance.Deviations.AllAsync().ConfigureAwait(false);
        }

        return _cachedDeviations;
    }

    /// <summary>
    /// The deviations that match an active line watcher of a stored favorite.
    /// </summary>
    public async Task<IList<Deviation>> GetDeviationsMatchingWatchers()
    {
        var deviations = await GetDeviationsAsync(false).ConfigureAwait(false);
        var favorites = await StorageManager.Instance.Favorites.AllAsync().ConfigureAwait(false);
        var watchers = favorites.SelectMany(favorite => favorite.LineWatchers).ToList();

        return deviations.Where(deviation => deviation.MatchesWatchers(watchers)).ToList();
    }

    private async void OnDisturbanceInfoSyncRequested(object? sender, EventArgs e)
    {
        await GetDeviationsAsync(true).ConfigureAwait(false);
    }
}
