/*
 * Presents one ticket in the newer format: a numeric ticket id with its string bob id, the
 * operator id and name, a visual profile number, and lists of zone, traveller and addon entries.
 * Unlike Ticket, it carries presentation data directly instead of through a nested
 * TicketPresentation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketPresentationV2
    {
        /// <summary>
        /// Here ticketId is an int, while Ticket and TicketEssentials send the same key as a
        /// string. A client reading both formats must handle both types for this key.
        /// </summary>
        [Identifier]
        [DataMember(Name = "ticketId")]
        [JsonPropertyName("ticketId")]
        public int TicketId { get; set; }
        
        [DataMember(Name = "bobTicketId")]
        [JsonPropertyName("bobTicketId")]
        public string BobTicketId { get; set; } = null!;
        
        [DataMember(Name = "operatorId")]
        [JsonPropertyName("operatorId")]
        public int OperatorId { get; set; }
        
        [DataMember(Name = "operatorName")]
        [JsonPropertyName("operatorName")]
        public string OperatorName { get; set; } = null!;

        [DataMember(Name = "visualProfile")]
        [JsonPropertyName("visualProfile")]
        public int VisualProfile { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zones.ZonePresentationV2> Zones { get; set; } = null!;

        [DataMember(Name = "travellers")]
        [JsonPropertyName("travellers")]
        public IList<TravellerPresentationV2> Travellers { get; set; } = null!;
        
        /// <summary>
        /// Each addon is a TicketAddon carrying only a name, and the list is null when the key is
        /// missing.
        /// </summary>
        [DataMember(Name = "addons")]
        [JsonPropertyName("addons")]
        public IList<TicketAddon> Addons { get; set; } = null!;
    }
}
