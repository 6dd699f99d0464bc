/*
 * Separates one RequestPid's ticket-type transactions into refunds and sales. Unlike
 * TicketingSalesAggregate, both are IEnumerable with no default, so each stays null until
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class TicketingSalesAggregateWrapper
    {
        [DataMember(Name = "requestPid")]
        [JsonPropertyName("requestPid")]
        public int RequestPid { get; set; }

        [DataMember(Name = "ticketingRefundsByOperator")]
        [JsonPropertyName("ticketingRefundsByOperator")]
        public IEnumerable<TicketTypeTransaction> TicketingRefundsByOperator { get; set; }

        [DataMember(Name = "ticketingSalesByOperator")]
        [JsonPropertyName("ticketingSalesByOperator")]
        public IEnumerable<TicketTypeTransaction> TicketingSalesByOperator { get; set; }
    }
}
