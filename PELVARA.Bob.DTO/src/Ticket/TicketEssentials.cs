/*
 * Carries just the ticketId and mtb pair, under the same keys and types as the matching Ticket
 * properties, for callers that need no other ticket data.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketEssentials
    {
        [Identifier]
        [DataMember(Name = "ticketId")]
        [JsonPropertyName("ticketId")]
        public string? TicketId { get; set; }
        
        [DataMember(Name = "mtb")]
        [JsonPropertyName("mtb")]
        public string? Mtb { get; set; }
    }
}
