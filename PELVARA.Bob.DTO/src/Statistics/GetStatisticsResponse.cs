/*
 * Statistics reply: one aggregate block under stats and a list of ticketing sales wrappers under
 * ticketingSales. The property name TicketingTransactions differs from that key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class GetStatisticsResponse
    {
        [DataMember(Name = "stats")]
        [JsonPropertyName("stats")]
        public StatisticsAggregateWrapper Stats { get; set; }

        [DataMember(Name = "ticketingSales")]
        [JsonPropertyName("ticketingSales")]
        public List<TicketingSalesAggregateWrapper> TicketingTransactions { get; set; }
    }
}
