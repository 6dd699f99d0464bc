/*
 * Names a product category by numeric id and display name, with a numeric icon id. TicketSlim
 * embeds one per ticket under productCategory.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketProductCategoryV2
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }
        
        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = null!;

        [DataMember(Name = "iconId")]
        [JsonPropertyName("iconId")]
        public int IconId { get; set; }
    }
}
