/*
 * Keeps two kinds of row on one connection. The base's NotificationRegistration table is looked up
 * and deleted by BearerToken. A NotificationHandle table, created next to it, holds the device's
 * push handle.
 */
using System.Threading.Tasks;
using SQLite;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Business.Repositories
{
    /// <summary>
    /// The device's push handle and, per bearer token, the registration id the backend returned.
    /// </summary>
    public class NotificationRegistrationRepository : BaseRepository<NotificationRegistration>
    {
        public NotificationRegistrationRepository(SQLiteAsyncConnection connection) : base(connection)
        {
            connection.CreateTableAsync<NotificationHandle>().Wait();
        }

        public async Task<string?> GetRegistrationId(string bearerToken)
        {
            return (await FirstOrDefaultAsync(r => r.BearerToken == bearerToken).ConfigureAwait(false))?.RegistrationId;
        }

        public Task SaveRegistrationId(string bearerToken, string registrationId)
        {
            // InsertOrReplace overwrites a stored row with the same primary key instead of failing
            // on it.
            return Connection.InsertOrReplaceAsync(new NotificationRegistration { BearerToken = bearerToken, RegistrationId = registrationId });
        }

        public Task DeleteRegistrationId(string bearerToken)
        {
            return DeleteAsync(r => r.BearerToken == bearerToken);
        }

        public async Task<string?> GetHandle()
        {
            // Reads only the row keyed by DeviceHandleId and gives null when that row is absent.
            return (await Connection.FindAsync<NotificationHandle>(NotificationHandle.DeviceHandleId).ConfigureAwait(false))?.Handle;
        }

        public Task SaveHandle(string handle)
        {
            return Connection.InsertOrReplaceAsync(new NotificationHandle { Handle = handle });
        }
    }
}
