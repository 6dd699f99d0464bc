using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Repositories;

namespace PELVARA.App.Portable.Business.Interfaces
{
    /// <summary>
    /// The stores that ticket handling reads and writes.
    /// </summary>
    public interface IStorageManager
    {
        BellaTicketRepository BellaTicketsV2 { get; }

        BaseRepository<SentTicket> SentTicketRepository { get; }
    }
}
