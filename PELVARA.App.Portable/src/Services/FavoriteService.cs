/*
 * Keeps the user's stored favorites in an in-memory cache and enriches them with line watchers,
 * next-departure data and deviations. Storage is read through GetFavoritesFromCacheAsync, which
 * loads the list once, trims it to the configured maximum and caches it under one key. Enriched
 * copies are cached separately under each favorite's id with an expiry, so
 * GetFavoritesWithAuxiliaryInfoAsync only re-fetches the ones missing there. Save and migration
 * clear both kinds of entry and raise a Wiped content event, while delete edits the cached list in
 * place and raises a Succeded event with the new list.
 */
using LazyCache;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Common;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Services;

public class FavoriteService
{
	/// <summary>
	/// Shared instance; the cache and semaphore below live in it.
	/// </summary>
	public static readonly FavoriteService Instance = new();
	private static readonly ILogger Logger = AppLoggerProvider.GetLogger(typeof(FavoriteService).FullName);

	private const string KEY_FOR_FAVORITES_LOCAL = "favorites";

	/// <summary>
	/// Each event starts with an empty handler, so raising it with no subscribers does nothing.
	/// </summary>
	public event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler = (_, _) => { };

	public event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler = (_, _) => { };

	public event EventHandler<DataFetchEventArgs<IList<Favorite>>> ContentUpdatedEventHandler = (_, _) => { };

	/// <summary>
	/// Holds two kinds of entry: the full list under KEY_FOR_FAVORITES_LOCAL and enriched favorites
	/// keyed by their id as a string.
	/// </summary>
	private CachingService _cache = new();
	/// <summary>
	/// Single-slot semaphore, so only one caller at a time can load the list from storage and fill
	/// the cache.
	/// </summary>
	private SemaphoreSlim _cacheStorageSemaphore = new(1, 1);

	public async Task<int> GetFavoritesCount()
	{
		var favorites = await GetFavoritesFromCacheAsync();
		return favorites.Count;
	}

	private async Task<IList<Favorite>> GetFavoritesFromCacheAsync()
	{
		try
		{
			await _cacheStorageSemaphore.WaitAsync();
			// The factory runs only when the key is absent, so storage is read, trimmed and
			// reported through ContentUpdatedEventHandler once per cache fill, not on every call.
			return await _cache.GetOrAddAsync(KEY_FOR_FAVORITES_LOCAL, async () =>
			{
				// Sorting by ascending id is required by RemoveFavoritesAboveLimit, which treats
				// lower ids as older.
				var favorites = (await StorageManager.Instance.Favorites.AllAsync()).OrderBy(x => x.Id).ToList();
				var responseFavorites = await RemoveFavoritesAboveLimit(favorites);
				ContentUpdatedEventHandler?.Invoke(this, new DataFetchEventArgs<IList<Favorite>>(DataFetchedState.Succeded, DataSource.Repository, responseFavorites));
				return responseFavorites;
			});
		}
		catch
		{
			throw;
		}
		finally
		{
			_cacheStorageSemaphore.Release();
		}
	}

	public async Task<IList<Favorite>> GetFavoritesWithAuxiliaryInfoAsync()
	{
		var mainCache = await GetFavoritesFromCacheAsync();
		var favoritesWithRealTime = new List<Favorite>();
		var favoritesNotFound = new List<Favorite>();
		foreach (var favorite in mainCache)
		{
			// A hit means real-time data was cached for this favorite and has not yet expired.
			var withRealTime = await _cache.GetAsync<Favorite>(favorite.Id.ToString());
			if (withRealTime != null)
				favoritesWithRealTime.Add(withRealTime);
			else
				favoritesNotFound.Add(favorite);
		}
		// If enrichment throws, the favorites without cached data are returned without auxiliary
		// info and no event is raised.
		if (favoritesNotFound.Count != 0)
		{
			try
			{
				await PopulateWithAuxiliaryInfoAsync(favoritesNotFound);
				favoritesWithRealTime.AddRange(favoritesNotFound);
				ContentUpdatedEventHandler?.Invoke(this, new DataFetchEventArgs<IList<Favorite>>(DataFetchedState.Succeded, DataSource.Backend, favoritesWithRealTime));
			}
			catch (Exception e)
			{
				favoritesWithRealTime.AddRange(favoritesNotFound);
				DiagnosticManager.Instance.SendException(typeof(FavoriteService), "Could not populate favorites with auxiliary info", e, false,
					nameof(GetFavoritesWithAuxiliaryInfoAsync));
			}
		}

		// Cached favorites come first and newly enriched ones after, so the result is not in id
		// order.
		return favoritesWithRealTime.ToList();
	}

	public async Task SaveFavoriteAsync(Favorite newFavorite)
	{
		// Checked before saving, because afterwards the favorite would always be found and the
		// analytics event could not tell an add from an edit.
		var favoriteExists = await IsFavoriteInStorageAsync(newFavorite);
		try
		{
			// Saving matches on Id, so an existing favorite with the same id is the target of this
			// save.
			await StorageManager.Instance.Favorites.SaveAsync(newFavorite, x => x.Id == newFavorite.Id).ConfigureAwait(false);
		}
		catch (Exception e)
		{
			DiagnosticManager.Instance.SendException(typeof(Helpers.FavoriteHelper), "Could not save favorite", e, false,
				nameof(SaveFavoriteAsync));
		}

		try
		{
			if (favoriteExists)
				DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.Favorite.Edit(newFavorite));
			else
				DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.Favorite.Add(newFavorite));
		}
		catch (Exception e)
		{
			DiagnosticManager.Instance.SendException(typeof(Helpers.FavoriteHelper), "Could not send event for storing favorite", e, false,
				nameof(SaveFavoriteAsync));
		}

		// Clearing runs even if the save failed, so the next read reloads from storage.
		await ClearCache();
		ContentUpdatedEventHandler?.Invoke(this, new DataFetchEventArgs<IList<Favorite>>(DataFetchedState.Wiped, DataSource.Manual));
	}

	public async Task<int> DeleteAsync(int id)
	{
		try
		{
			var favorites = await GetFavoritesFromCacheAsync();
			var favoriteToRemove = favorites.FirstOrDefault(f => f.Id == id);
			await StorageManager.Instance.Favorites.DeleteAsync(f => f.Id == id);
			favorites.Remove(favoriteToRemove);
			// The edited list is written back under the list key, so later reads see the deletion
			// without going to storage.
			_cache.Add(KEY_FOR_FAVORITES_LOCAL, favorites);
			// Also drops the enriched copy so GetFavoritesWithAuxiliaryInfoAsync cannot return the
			// deleted favorite.
			_cache.Remove(favoriteToRemove.Id.ToString());
			ContentUpdatedEventHandler?.Invoke(this, new DataFetchEventArgs<IList<Favorite>>(DataFetchedState.Succeded,
				DataSource.Manual, favorites));
			DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.Favorite.Remove(favoriteToRemove));
		}
		catch (Exception e)
		{
			DiagnosticManager.Instance.SendException(typeof(Helpers.FavoriteHelper), "Could not remove favorite", e, false,
				nameof(DeleteAsync));
		}
		return id;
	}


	public async Task<bool> IsFavoriteInStorageAsync(Favorite favorite)
	{
		return await GetStoredFavoriteWithoutRealtimeAsync(favorite) != null;
	}

	public async Task<Favorite> GetStoredFavoriteWithoutRealtimeAsync(Favorite favorite)
	{
		var all = await GetFavoritesFromCacheAsync();
		return all.FirstOrDefault(f => f.EqualSearch(favorite));
	}

	private async Task<FavoriteInfoRequestV4> GetFavoriteInfoFromFavorite(Favorite favorite)
	{
		var favoriteInfoRequest = favorite.ToFavoriteInfoRequest();
		try
		{
			await favoriteInfoRequest.AddMyLocationData(favorite);
		}
		catch (Exception ex)
		{
			// Missing permission or a disabled feature marks the favorite and rethrows, so
			// PopulateWithNextDepartureDataAsync leaves it out of the request; any other error is
			// reported and the request is still sent without location data.
			if (ex is PermissionException or FeatureNotEnabledException)
			{
				favorite.PositionUnavailable = true;
				throw;
			}

			DiagnosticManager.Instance.SendException(typeof(Helpers.FavoriteHelper), "Unknown error occured when Getting location", ex, false,
			nameof(GetFavoriteInfoFromFavorite));
		}
		return favoriteInfoRequest;
	}

	/// <summary>
	/// Returns how many favorites received real-time data. Favorites whose request could not be
	/// built are skipped, and answers are matched back by FavoriteId.
	/// </summary>
	private async Task<int> PopulateWithNextDepartureDataAsync(IList<Favorite> favorites)
	{
		var favoriteInfoRequests = new List<FavoriteInfoRequestV4>();
		foreach (var favorite in favorites)
		{
			try
			{
				var favoriteInfoRequest = await GetFavoriteInfoFromFavorite(favorite);

				favoriteInfoRequests.Add(favoriteInfoRequest);
			}
			catch
			{
				// Ignore errors and try next.
			}
		}

		var updated = 0;
		if (favoriteInfoRequests.Count == 0)
			return updated;
		try
		{
			var favInfos = await JourneyOperations.GetFavoriteInfo(favoriteInfoRequests);

			foreach (var favoriteInfo in favInfos)
			{
				var favorite = favorites.FirstOrDefault(f => f.Id == favoriteInfo.FavoriteId);
				if (favorite != null)
				{
					favorite.UpdateWithRealTimeInfo(favoriteInfo);

					var TimeUntilExpire = favorite.GetTimeUntilNextDepartureOrMaxTime();
					// The entry expires at the adjusted current time plus the time until the next
					// departure (or a maximum), e.g. a departure in 4 minutes makes the entry live
					// 4 minutes.
					_cache.Add(favorite.Id.ToString(), favorite, TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted + TimeUntilExpire);
					updated++;
				}
			}
		}
		catch (ServiceCallFailedException)
		{
			// On any failure every favorite in the batch is flagged as a failed search, including
			// ones that had no request.
			foreach (var fav in favorites)
				fav.FailedSearch = true;
		}
		catch (Exception exception)
		{
			foreach (var fav in favorites)
				fav.FailedSearch = true;
			// Service-call failures, direct or wrapped, are expected and not reported.
			if (exception.InnerException is not ServiceCallFailedException)
			{
				DiagnosticManager.Instance.SendException(typeof(Helpers.FavoriteHelper), "Failed to sync favorites", exception, false,
				nameof(PopulateWithNextDepartureDataAsync));
			}
		}
		return updated;
	}

	public async Task ForceRefreshFavoritesWithAuxiliaryInfoAsync()
	{
		var favorites = await GetFavoritesFromCacheAsync();
		await PopulateWithAuxiliaryInfoAsync(favorites);
		ContentUpdatedEventHandler?.Invoke(this, new DataFetchEventArgs<IList<Favorite>>(DataFetchedState.Succeded, DataSource.Backend, favorites));
	}

	private async Task PopulateWithAuxiliaryInfoAsync(IList<Favorite> favorites)
	{
		// Runs lines, departures, then deviations one after another on the same favorite objects.
		await PopulateWithLineWatchersSaveAsync(favorites);
		await PopulateWithNextDepartureDataAsync(favorites);
		await PopulateWithDeviationInformationAsync(favorites);
	}

	private async Task PopulateWithLineWatchersSaveAsync(IList<Favorite> favorites)
	{
		var updatedLines = await PopulateFavoritesWithLines(favorites);
		if (updatedLines)
		{
			// Storage and the push registration are updated only when at least one favorite's
			// lines changed.
			await StorageManager.Instance.Favorites.SyncAsync(favorites);
			await (AbstractRemoteNotificationService.Instance?.CreateOrUpdateRegistration() ?? Task.CompletedTask).ConfigureAwait(false);
		}
	}

	public static async Task<bool> PopulateFavoritesWithLines(IList<Favorite> favorites)
	{
		var updatedLines = false;
		// Every favorite is updated; the loop does not stop at the first change.
		foreach (var favorite in favorites)
		{
			if (await favorite.UpdateLinesForWatchers())
				updatedLines = true;
		}

		return updatedLines;
	}

	public async Task<IList<FavoriteLineWatcher>> GetAllLineWatchers()
	{
		var favorites = await GetFavoritesFromCacheAsync();
		await PopulateWithLineWatchersSaveAsync(favorites);
		// Flattens the watchers of all favorites into one list.
		return favorites.SelectMany(favorite => favorite.LineWatchers).ToList();
	}

	public async Task PopulateWithDeviationInformationAsync(IList<Favorite> newFavorites)
	{
		var deviations = await DeviationHelper.Instance.GetDeviationsAsync();
		foreach (var favorite in newFavorites)
		{
			await favorite.AddMatchingDeviations(deviations);
		}
	}

	private async Task ClearCache()
	{
		// Ids come from storage, after any save, to find which per-favorite entries to remove.
		var favorites = (await StorageManager.Instance.Favorites.AllAsync()).ToList();
		_cache.Remove(KEY_FOR_FAVORITES_LOCAL);
		foreach (var favorite in favorites)
		{
			_cache.Remove(favorite.Id.ToString());
		}
	}

	private async Task<List<Favorite>> RemoveFavoritesAboveLimit(List<Favorite> allFavoritesSortedByIdAsc)
	{
		// Example: with a maximum of 10 and 13 favorites, countToRemove is 3; ids at positions 0
		// to 2 are deleted and the last 10 are kept.
		if (allFavoritesSortedByIdAsc.Count <= Constants.Instance.FavoritesMaxAmount)
			return allFavoritesSortedByIdAsc;

		var countToRemove = allFavoritesSortedByIdAsc.Count - Constants.Instance.FavoritesMaxAmount;

		// Keep only the most recent Instance.FavoritesMaxAmount favorites
		var favoritesToKeep = allFavoritesSortedByIdAsc.Skip(countToRemove).ToList();

		// Delete in backend all except the Instance.FavoritesMaxAmount more recent ones
		var favoriteIdsToBeRemoved = allFavoritesSortedByIdAsc.Take(countToRemove).Select(x => x.Id).ToList();
		Logger.LogInformation("Trying to remove {amount} of favorites during startup", favoriteIdsToBeRemoved.Count);
		try
		{
			// If the delete fails the trimmed list is still returned, so the extra favorites stay
			// in storage and are trimmed again on the next load.
			await StorageManager.Instance.Favorites.DeleteAsync(f => favoriteIdsToBeRemoved.Contains(f.Id));
			DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.FavoritesAmountDeletedStartup(favoriteIdsToBeRemoved.Count));
		}
		catch (Exception ex)
		{
			DiagnosticManager.Instance.SendException(typeof(FavoriteService), "Failed to auto delete favorites above maximal amount", ex, false,
			nameof(RemoveFavoritesAboveLimit));
		}
		return favoritesToKeep;
	}

	internal async Task MigrateToEtis()
	{
		var favorites = await GetFavoritesFromCacheAsync();
		foreach (var favorite in favorites)
		{
			if (favorite.FromPointType == JourneyPointType.BusStop)
				favorite.FromPoint = (int.Parse(favorite.FromPoint) + 3000000).ToString();
			if (favorite.ToPointType == JourneyPointType.BusStop)
				favorite.ToPoint = (int.Parse(favorite.ToPoint) + 3000000).ToString();
			foreach (var watcher in favorite.LineWatchers)
			{
				// Resetting the sync date makes each watcher count as not yet synced.
				watcher.ResetSyncDate();
			}

			await StorageManager.Instance.Favorites.SyncAsync(favorites);
			await ClearCache();
			ContentUpdatedEventHandler?.Invoke(this, new DataFetchEventArgs<IList<Favorite>>(DataFetchedState.Wiped, DataSource.Repository));
		}
	}
}
