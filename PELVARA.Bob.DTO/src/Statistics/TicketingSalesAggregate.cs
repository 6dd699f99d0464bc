/*
 * Ticket-type transactions grouped under one RequestPid. The list starts empty rather than null,
 * so a new instance can be filled with Add directly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class TicketingSalesAggregate
    {
        [DataMember(Name = "requestPid")]
        [JsonPropertyName("requestPid")]
        public int RequestPid { get; set; }

        [DataMember(Name = "ticketTypeTransactions")]
        [JsonPropertyName("ticketTypeTransactions")]
        public List<TicketTypeTransaction> TicketTypeTransactions { get; set; } = new List<TicketTypeTransaction>();
    }
}
