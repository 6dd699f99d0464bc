/*
 * Carries one ticket purchase id for a transfer history lookup, named ticketPurchaseId in both
 * DataContract and System.Text.Json serialization.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class GetTicketTransferHistoryRequest
    {
        [Identifier]
        [DataMember(Name = "ticketPurchaseId")]
        [System.Text.Json.Serialization.JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId { get; set; }
    }
}
