/*
 * Stores Deviation records in SQLite together with their child rows: scopes, the stop and line
 * rows under each scope, and links. On insert the parent row is written first, and its Id is then
 * copied onto each child as DeviationId; likewise, each scope is written before its stops and
 * lines take its Id. An update replaces the children by deleting everything stored under the
 * deviation's Id and reinserting the in-memory collections. AssembleAsync rebuilds the whole
 * object graph on read, and SyncAsync recreates every table and reinserts a complete set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Business.Repositories
{
    public class DeviationRepository : BaseRepository<Deviation>
    {
        /// <summary>
        /// The child tables are created synchronously here, so they exist before any repository
        /// call runs; CreateTableAsync leaves an existing table and its rows in place.
        /// </summary>
        public DeviationRepository(SQLiteAsyncConnection connection) : base(connection)
        {
            connection.CreateTableAsync<DeviationLink>().Wait();
            connection.CreateTableAsync<DeviationScope>().Wait();
            connection.CreateTableAsync<DeviationScopeLine>().Wait();
            connection.CreateTableAsync<DeviationScopeStop>().Wait();
        }

        /// <summary>
        /// The stored children must be deleted before reinserting, or every update would duplicate
        /// them; a scope or link dropped from the in-memory collections disappears from storage
        /// this way.
        /// </summary>
        protected override async Task<int> UpdateAsync(Deviation item)
        {
            var result = await base.UpdateAsync(item).ConfigureAwait(false);
            await DeleteScopesAsync(item).ConfigureAwait(false);
            await DeleteLinksAsync(item).ConfigureAwait(false);
            await InsertScopesAsync(item).ConfigureAwait(false);
            await InsertLinksAsync(item).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// The base insert runs first so that the children below read item.Id after the parent row
        /// has been written.
        /// </summary>
        protected override async Task<int> InsertAsync(Deviation item)
        {
            var result = await base.InsertAsync(item).ConfigureAwait(false);
            await InsertScopesAsync(item).ConfigureAwait(false);
            await InsertLinksAsync(item).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// Scopes, each scope's Stops and Lines, and Links must be non-null, since foreach over a
        /// null collection throws; an empty collection inserts nothing.
        /// </summary>
        private async Task InsertScopesAsync(Deviation item)
        {
            foreach (var scope in item.Scopes)
            {
                scope.DeviationId = item.Id;
                await Connection.InsertAsync(scope).ConfigureAwait(false);
                // Stops and lines are inserted only after their scope, because they copy scope.Id
                // as DeviationScopeId.
                await InsertStopScopesAsync(scope).ConfigureAwait(false);
                await InsertLineScopesAsync(scope).ConfigureAwait(false);
            }
        }

        private async Task InsertStopScopesAsync(DeviationScope item)
        {
            foreach (var stop in item.Stops)
            {
                stop.DeviationScopeId = item.Id;
                await Connection.InsertAsync(stop).ConfigureAwait(false);
            }
        }

        private async Task InsertLineScopesAsync(DeviationScope item)
        {
            foreach (var line in item.Lines)
            {
                line.DeviationScopeId = item.Id;
                await Connection.InsertAsync(line).ConfigureAwait(false);
            }
        }

        private async Task InsertLinksAsync(Deviation item)
        {
            foreach (var link in item.Links)
            {
                link.DeviationId = item.Id;
                await Connection.InsertAsync(link).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Cleanup relies on item.Id matching the stored row, since children are found only by that
        /// foreign key.
        /// </summary>
        protected override async Task<int> DeleteAsync(Deviation item)
        {
            var result = await base.DeleteAsync(item).ConfigureAwait(false);
            await DeleteScopesAsync(item).ConfigureAwait(false);
            await DeleteLinksAsync(item).ConfigureAwait(false);
            return result;
        }

        private async Task DeleteScopesAsync(Deviation item)
        {
            var scopes = await Connection.Table<DeviationScope>().Where(s => s.DeviationId == item.Id)
                .ToListAsync().ConfigureAwait(false);
            foreach (var scope in scopes)
            {
                // Deleting the scope row first is harmless, because the stop and line lookups use
                // the Id of the already-loaded scope object.
                await Connection.DeleteAsync(scope).ConfigureAwait(false);
                await DeleteStopScopesAsync(scope).ConfigureAwait(false);
                await DeleteLineScopesAsync(scope).ConfigureAwait(false);
            }
        }

        private async Task DeleteStopScopesAsync(DeviationScope item)
        {
            var stops = await Connection.Table<DeviationScopeStop>().Where(s => s.DeviationScopeId == item.Id)
                .ToListAsync().ConfigureAwait(false);
            foreach (var stop in stops) await Connection.DeleteAsync(stop).ConfigureAwait(false);
        }

        private async Task DeleteLineScopesAsync(DeviationScope item)
        {
            var lines = await Connection.Table<DeviationScopeLine>().Where(l => l.DeviationScopeId == item.Id)
                .ToListAsync().ConfigureAwait(false);
            foreach (var line in lines) await Connection.DeleteAsync(line).ConfigureAwait(false);
        }

        private async Task DeleteLinksAsync(Deviation item)
        {
            var links = await Connection.Table<DeviationLink>().Where(l => l.DeviationId == item.Id)
                .ToListAsync().ConfigureAwait(false);
            foreach (var link in links) await Connection.DeleteAsync(link).ConfigureAwait(false);
        }

        /// <summary>
        /// Scopes and Links are overwritten with fresh query results. The query count grows with
        /// the number of scopes: one query for scopes, two per scope, and one for links, so three
        /// scopes cost 1 + 6 + 1 = 8 queries.
        /// </summary>
        protected override async Task<Deviation> AssembleAsync(Deviation deviation)
        {
            deviation.Scopes =
                await Connection.Table<DeviationScope>().Where(scope => scope.DeviationId == deviation.Id)
                    .ToListAsync().ConfigureAwait(false);
            foreach (var scope in deviation.Scopes)
            {
                scope.Stops = await Connection.Table<DeviationScopeStop>()
                    .Where(stopScope => stopScope.DeviationScopeId == scope.Id).ToListAsync().ConfigureAwait(false);
                scope.Lines = await Connection.Table<DeviationScopeLine>()
                    .Where(lineScope => lineScope.DeviationScopeId == scope.Id).ToListAsync().ConfigureAwait(false);
            }

            deviation.Links = await Connection.Table<DeviationLink>().Where(link => link.DeviationId == deviation.Id)
                .ToListAsync().ConfigureAwait(false);
            return deviation;
        }

        /// <summary>
        /// Every stored deviation is replaced by the given set, so any deviation missing from items
        /// is lost, and an empty sequence leaves all five tables empty. Child tables are dropped
        /// before the parent, and the parent is created first.
        /// </summary>
        public override async Task SyncAsync(IEnumerable<Deviation> items)
        {
            await Connection.DropTableAsync<DeviationScopeLine>().ConfigureAwait(false);
            await Connection.DropTableAsync<DeviationScopeStop>().ConfigureAwait(false);
            await Connection.DropTableAsync<DeviationScope>().ConfigureAwait(false);
            await Connection.DropTableAsync<DeviationLink>().ConfigureAwait(false);
            await Connection.DropTableAsync<Deviation>().ConfigureAwait(false);
            await Connection.CreateTableAsync<Deviation>().ConfigureAwait(false);
            await Connection.CreateTableAsync<DeviationLink>().ConfigureAwait(false);
            await Connection.CreateTableAsync<DeviationScope>().ConfigureAwait(false);
            await Connection.CreateTableAsync<DeviationScopeLine>().ConfigureAwait(false);
            await Connection.CreateTableAsync<DeviationScopeStop>().ConfigureAwait(false);
            // InsertAsync is used instead of a bulk insert so that each deviation's scopes, stops,
            // lines and links are written along with it.
            foreach (var item in items) await InsertAsync(item).ConfigureAwait(false);
        }
    }
}
