/*
 * A title and info text pair, both nullable so either may be absent from the payload.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketInfoV2
    {
        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string? Title { get; set; }
        
        [DataMember(Name = "info")]
        [JsonPropertyName("info")]
        public string? Info { get; set; }
    }
}
