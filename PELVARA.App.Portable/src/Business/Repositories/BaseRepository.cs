using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SQLite;

namespace PELVARA.App.Portable.Business.Repositories
{
    /// <summary>
    /// Storage of one entity type in its sqlite-net table; the entity's attributes are the schema.
    /// Subclasses that keep child rows override the protected Insert/Update/Delete/Assemble steps.
    /// </summary>
    public class BaseRepository<T> where T : new()
    {
        protected SQLiteAsyncConnection Connection { get; }

        public BaseRepository(SQLiteAsyncConnection connection)
        {
            Connection = connection;
            connection.CreateTableAsync<T>().Wait();
        }

        /// <summary>
        /// Every stored item, assembled with its child rows.
        /// </summary>
        public async Task<List<T>> AllAsync()
        {
            var items = await Connection.Table<T>().ToListAsync().ConfigureAwait(false);
            for (var i = 0; i < items.Count; i++)
            {
                items[i] = await AssembleAsync(items[i]).ConfigureAwait(false);
            }
            return items;
        }

        public async Task<T?> FirstOrDefaultAsync(Expression<Func<T, bool>> expression)
        {
            var item = await Connection.Table<T>().Where(expression).FirstOrDefaultAsync().ConfigureAwait(false);
            return item == null ? default : await AssembleAsync(item).ConfigureAwait(false);
        }

        /// <summary>
        /// Updates the stored row with the item's key, or inserts the item when there is none.
        /// Returns the item's key.
        /// </summary>
        public async Task<int> SaveAsync(T item)
        {
            var exists = await Connection.FindAsync<T>(await GetKeyAsync(item).ConfigureAwait(false)).ConfigureAwait(false) != null;
            return await SaveAsync(item, exists).ConfigureAwait(false);
        }

        /// <summary>
        /// Updates the item when a stored row matches the expression, else inserts it. Returns the
        /// item's key (the new one for an insert into an auto-increment table), 0 for a key that is no int.
        /// </summary>
        public async Task<int> SaveAsync(T item, Expression<Func<T, bool>> expression)
        {
            var exists = await Connection.Table<T>().Where(expression).CountAsync().ConfigureAwait(false) > 0;
            return await SaveAsync(item, exists).ConfigureAwait(false);
        }

        private async Task<int> SaveAsync(T item, bool exists)
        {
            if (exists)
            {
                await UpdateAsync(item).ConfigureAwait(false);
            }
            else
            {
                await InsertAsync(item).ConfigureAwait(false);
            }
            return await GetKeyAsync(item).ConfigureAwait(false) is int key ? key : 0;
        }

        /// <summary>
        /// Deletes each stored item that matches the expression; returns how many were deleted.
        /// </summary>
        public async Task<int> DeleteAsync(Expression<Func<T, bool>> expression)
        {
            var items = await Connection.Table<T>().Where(expression).ToListAsync().ConfigureAwait(false);
            foreach (var item in items)
            {
                await DeleteAsync(item).ConfigureAwait(false);
            }
            return items.Count;
        }

        public async Task DeleteAllAsync()
        {
            foreach (var item in await Connection.Table<T>().ToListAsync().ConfigureAwait(false))
            {
                await DeleteAsync(item).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Replaces everything stored with the given items.
        /// </summary>
        public virtual async Task SyncAsync(IEnumerable<T> items)
        {
            var list = items.ToList();
            await DeleteAllAsync().ConfigureAwait(false);
            foreach (var item in list)
            {
                await InsertAsync(item).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Inserts the item. An item that already carries a key keeps it; one without gets the
        /// next auto-increment key.
        /// </summary>
        protected virtual Task<int> InsertAsync(T item) => InsertKeepingKeyAsync(item);

        protected virtual Task<int> UpdateAsync(T item) => Connection.UpdateAsync(item);

        protected virtual Task<int> DeleteAsync(T item) => Connection.DeleteAsync(item);

        /// <summary>
        /// Fills what the item keeps in other tables; the base has nothing to add.
        /// </summary>
        protected virtual Task<T> AssembleAsync(T item) => Task.FromResult(item);

        /// <summary>
        /// Inserts a row of any table, keeping a key the row already has (non-default).
        /// </summary>
        protected async Task<int> InsertKeepingKeyAsync(object row)
        {
            var mapping = await Connection.GetMappingAsync(row.GetType()).ConfigureAwait(false);
            var key = mapping.PK?.GetValue(row);
            var hasKey = key switch
            {
                null => false,
                string text => text.Length > 0,
                _ => !Equals(key, Activator.CreateInstance(key.GetType())),
            };
            return hasKey
                ? await Connection.InsertOrReplaceAsync(row).ConfigureAwait(false)
                : await Connection.InsertAsync(row).ConfigureAwait(false);
        }

        private async Task<object> GetKeyAsync(T item)
        {
            var mapping = await Connection.GetMappingAsync<T>().ConfigureAwait(false);
            return mapping.PK.GetValue(item);
        }
    }
}
