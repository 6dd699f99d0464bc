using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Business.Repositories
{
    /// <summary>
    /// The device's bearers: one anonymous bearer and one per user that logged in on it.
    /// </summary>
    public class BearerRepository : BaseRepository<Bearer>
    {
        public static BearerRepository Instance => StorageManager.Instance.BearerRepository;

        public BearerRepository(SQLiteAsyncConnection connection) : base(connection)
        {
        }

        public async Task<string?> GetAnonymousBearerTokenAsync()
        {
            return (await GetBearerForUserAsync(Bearer.AnonymousUserId).ConfigureAwait(false))?.Token;
        }

        public async Task<string?> GetBearerTokenForUserAsync(string? userId)
        {
            return (await GetBearerForUserAsync(userId).ConfigureAwait(false))?.Token;
        }

        /// <summary>
        /// The user's bearer, or null when there is none (or no user id).
        /// </summary>
        public async Task<Bearer?> GetBearerForUserAsync(string? userId)
        {
            if (string.IsNullOrEmpty(userId)) return null;
            return await FirstOrDefaultAsync(b => b.UserID == userId).ConfigureAwait(false);
        }

        /// <summary>
        /// The tokens whose tickets the device holds: the anonymous token and, for a user, the user's.
        /// </summary>
        public async Task<List<string>> GetTokens(string? userId)
        {
            var tokens = new List<string>();
            var anonymous = await GetAnonymousBearerTokenAsync().ConfigureAwait(false);
            if (anonymous != null) tokens.Add(anonymous);
            var user = await GetBearerTokenForUserAsync(userId).ConfigureAwait(false);
            if (user != null) tokens.Add(user);
            return tokens;
        }
    }
}
