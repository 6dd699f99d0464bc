using System;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Lists tickets for a user id; VoucherTicketsRequest does the same keyed by device id.
    /// </summary>
    [Obsolete]
    [DataContract]
    public class TicketsRequest
    {
        /// <summary>
        /// result limit used to limit the number of tickets returned.
        /// </summary>
        [DataMember(Name="limit")]
        public int Limit { get; set; }

        /// <summary>
        /// If the filter is left unset, the enum default All (0) is sent.
        /// </summary>
        [DataMember(Name="filter")]
        public TicketFilter TicketFilter { get; set; }

        [DataMember(Name="userId")]
        public int UserId { get; set; }
    }
}
