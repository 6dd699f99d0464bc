/*
 * Returns transfer records as a TicketTransfer list named ticketTransfers for both serializers; if
 * never set, the list is null rather than empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class GetTicketTransferHistoryResponse
    {
        [DataMember(Name = "ticketTransfers")]
        [System.Text.Json.Serialization.JsonPropertyName("ticketTransfers")]
        public IList<TicketTransfer> TicketTransfers { get; set; }
    }
}
