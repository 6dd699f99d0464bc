using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Portable.Business.Repositories
{
    /// <summary>
    /// The stored tickets.
    /// </summary>
    public class BellaTicketRepository : BaseRepository<BellaTicket>
    {
        public BellaTicketRepository(SQLiteAsyncConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// The stored tickets that can still be used (see BellaTicketExtensions.AllUsable).
        /// </summary>
        public async Task<IList<BellaTicket>> AllUsableAsync()
        {
            return (await AllAsync().ConfigureAwait(false)).ToList<BellaTicket>().AllUsable();
        }
    }
}
