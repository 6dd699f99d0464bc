using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Add-on shown on a ticket, carrying only a display name.
    /// </summary>
    [DataContract]
    public class TicketAddon
    {
        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string? Name { get; set; }
    }
}
