/*
 * Declares the favorites contract on top of the observable-content and syncable base interfaces.
 * Favorites are read synchronously with GetFavorites, stored from either a SaveFavoriteModel or a
 * Favorite, deleted by int id and looked up by entity or id with a nullable result. Line-watcher
 * members extract, filter and sync watched lines, and deviations are applied to a list of
 * favorites.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Portable.Helpers;

public interface IFavoriteHelper : IObservableContentHelper, ISyncableHelper
{
    List<Favorite> GetFavorites();
    Task<bool> SyncFavoritesAsync(bool needSync = false);
    Task<int> StoreAsync(SaveFavoriteModel favoriteModel);
    Task<int> StoreAsync(Favorite favorite);
    Task<int> DeleteAsync(int id);
    Task<Favorite?> GetStoredFavoriteAsync(Favorite favorite);
    Task<Favorite?> GetStoredFavoriteAsync(int favoriteId);
    IList<WatchedLine> ExtractAllUniqueWatchedLines();
    IList<FavoriteLineWatcher> GetAllLineWatchers();
    List<WatchedLine> FilterAsUniqueWatchedLines(List<WatchedLine> linesInSearch);
    Task SyncFavoriteLineWatchersAsync();
    event EventHandler<Favorite> LineExtractionEventHandler;
    void UpdateDeviationInformation(List<Favorite> favorite, List<Deviation> deviations);
}
