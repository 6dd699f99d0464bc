/*
 * Stores favourites together with their child rows in three more tables. Every write of a
 * favourite also rewrites its children, all keyed by the favourite's Id. An insert adds the
 * children, an update deletes and re-adds them, and a delete removes them. Reading a favourite
 * through the base's AssembleAsync hook queries the traffic-type rows, the watcher rows and each
 * watcher's watched-line rows, and puts them back on the object.
 */
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Business.Repositories
{
    /// <summary>
    /// Favourites with their traffic types (FavoriteTrafficType rows) and line watchers
    /// (FavoriteLineWatcher rows), both linked through FavoriteId, and each watcher's watched
    /// lines (WatchedLine rows, linked through FavoriteLineWatcherId).
    /// </summary>
    public class FavoriteRepository : BaseRepository<Favorite>
    {
        public FavoriteRepository(SQLiteAsyncConnection connection) : base(connection)
        {
            // The base constructor created only the Favorite table; the three child tables are
            // created here so that the child queries below have tables to run on.
            connection.CreateTableAsync<FavoriteTrafficType>().Wait();
            connection.CreateTableAsync<FavoriteLineWatcher>().Wait();
            connection.CreateTableAsync<WatchedLine>().Wait();
        }

        protected override async Task<int> InsertAsync(Favorite item)
        {
            // The favourite row goes in first: an insert without a key gives item.Id its new
            // auto-increment value, which the children then use as FavoriteId.
            var result = await base.InsertAsync(item).ConfigureAwait(false);
            await InsertChildrenAsync(item).ConfigureAwait(false);
            return result;
        }

        protected override async Task<int> UpdateAsync(Favorite item)
        {
            var result = await base.UpdateAsync(item).ConfigureAwait(false);
            // Children are replaced as a whole rather than matched, so the stored set ends up the
            // same as the item's lists; a watcher that keeps its key is written again through
            // InsertKeepingKeyAsync.
            await DeleteChildrenAsync(item.Id).ConfigureAwait(false);
            await InsertChildrenAsync(item).ConfigureAwait(false);
            return result;
        }

        protected override async Task<int> DeleteAsync(Favorite item)
        {
            var result = await base.DeleteAsync(item).ConfigureAwait(false);
            await DeleteChildrenAsync(item.Id).ConfigureAwait(false);
            return result;
        }

        protected override async Task<Favorite> AssembleAsync(Favorite item)
        {
            var trafficTypes = await Connection.Table<FavoriteTrafficType>().Where(t => t.FavoriteId == item.Id)
                .ToListAsync().ConfigureAwait(false);
            item.TrafficTypeIds = trafficTypes.Select(t => t.TrafficTypeId).ToList();
            item.LineWatchers = await Connection.Table<FavoriteLineWatcher>().Where(w => w.FavoriteId == item.Id)
                .ToListAsync().ConfigureAwait(false);
            foreach (var lineWatcher in item.LineWatchers)
            {
                // This runs one query per watcher. A favourite with three watchers costs five
                // queries in all: one for traffic types, one for watchers and three for lines.
                lineWatcher.WatchedLines = await Connection.Table<WatchedLine>().Where(l => l.FavoriteLineWatcherId == lineWatcher.Id)
                    .ToListAsync().ConfigureAwait(false);
            }
            return item;
        }

        private async Task InsertChildrenAsync(Favorite item)
        {
            // A null list counts as empty, so a favourite without traffic types or watchers saves
            // no child rows.
            foreach (var trafficTypeId in item.TrafficTypeIds ?? new())
            {
                await Connection.InsertAsync(new FavoriteTrafficType { FavoriteId = item.Id, TrafficTypeId = trafficTypeId })
                    .ConfigureAwait(false);
            }
            foreach (var lineWatcher in item.LineWatchers ?? new())
            {
                lineWatcher.FavoriteId = item.Id;
                await InsertKeepingKeyAsync(lineWatcher).ConfigureAwait(false);
                foreach (var watchedLine in lineWatcher.WatchedLines ?? new())
                {
                    // This is read after the watcher's own insert, so a new watcher's freshly
                    // assigned Id links its lines.
                    watchedLine.FavoriteLineWatcherId = lineWatcher.Id;
                    await InsertKeepingKeyAsync(watchedLine).ConfigureAwait(false);
                }
            }
        }

        private async Task DeleteChildrenAsync(int favoriteId)
        {
            // The watcher ids are collected before the watchers are deleted, because watched lines
            // link only through FavoriteLineWatcherId; if the watchers went first, their lines
            // could no longer be found.
            var lineWatcherIds = (await Connection.Table<FavoriteLineWatcher>().Where(w => w.FavoriteId == favoriteId)
                .ToListAsync().ConfigureAwait(false)).Select(w => w.Id).ToList();
            await Connection.Table<WatchedLine>().DeleteAsync(l => lineWatcherIds.Contains(l.FavoriteLineWatcherId)).ConfigureAwait(false);
            await Connection.Table<FavoriteTrafficType>().DeleteAsync(t => t.FavoriteId == favoriteId).ConfigureAwait(false);
            await Connection.Table<FavoriteLineWatcher>().DeleteAsync(w => w.FavoriteId == favoriteId).ConfigureAwait(false);
        }
    }
}
