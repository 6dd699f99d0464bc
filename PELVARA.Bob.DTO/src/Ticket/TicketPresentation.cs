/*
 * Groups the presentation parts of a ticket, one TicketPresentationInfo per part, with an optional
 * additions string. Ticket exposes this type under the ticketPresentation key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketPresentation
    {
        [DataMember(Name = "parts")]
        [JsonPropertyName("parts")]
        public IList<TicketPresentationInfo> Parts { get; set; } = null!;
        
        [DataMember(Name = "additions")]
        [JsonPropertyName("additions")]
        public string? Additions { get; set; }
    }
}
