/*
 * Stores tickets in their table and keeps the category, zones, travellers and infos as JSON text
 * columns. Writes go through ToRow, which serializes those four members into their columns before
 * the base inserts or updates the row. Reads go through AssembleAsync, which the base runs on each
 * loaded row to turn the columns back into objects. AllUsableAsync loads every assembled ticket
 * and then filters it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SQLite;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.Bob.DTO.Ticket;
using PELVARA.Bob.DTO.Zones;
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
            // AllAsync has already assembled each row, so the filter sees the deserialized members
            // and not just the JSON text.
            return (await AllAsync().ConfigureAwait(false)).ToList<BellaTicket>().AllUsable();
        }

        /// <summary>
        /// The ticket's category, zones, travellers and infos are kept in its JSON columns.
        /// </summary>
        protected override Task<int> InsertAsync(BellaTicket item) => base.InsertAsync(ToRow(item));

        protected override Task<int> UpdateAsync(BellaTicket item) => base.UpdateAsync(ToRow(item));

        /// <summary>
        /// Replaces the four members with new objects read from the JSON columns; an empty or null
        /// column leaves the member at default.
        /// </summary>
        protected override Task<BellaTicket> AssembleAsync(BellaTicket item)
        {
            item.ProductCategory = FromJson<TicketProductCategoryV2>(item.ProductCategoryJson);
            item.Zones = FromJson<IList<ZonePresentationV2>>(item.ZonesJson);
            item.Travellers = FromJson<IList<TravellerPresentation>>(item.TravellersJson);
            item.TicketInfos = FromJson<IList<TicketInfoV2>>(item.TicketInfoJson);
            return Task.FromResult(item);
        }

        /// <summary>
        /// Changes the given ticket in place and returns it, so the caller's object also carries
        /// the JSON afterwards; a null member is written as the text null, which FromJson reads
        /// back as default.
        /// </summary>
        private static BellaTicket ToRow(BellaTicket item)
        {
            item.ProductCategoryJson = JsonConvert.SerializeObject(item.ProductCategory);
            item.ZonesJson = JsonConvert.SerializeObject(item.Zones);
            item.TravellersJson = JsonConvert.SerializeObject(item.Travellers);
            item.TicketInfoJson = JsonConvert.SerializeObject(item.TicketInfos);
            return item;
        }

        private static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonConvert.DeserializeObject<T>(json);
    }
}
