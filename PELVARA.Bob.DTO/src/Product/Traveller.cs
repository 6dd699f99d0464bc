/*
 * Pairs a traveller type string with a price. Unlike the other types here, its wire names Type and
 * Price start with a capital letter.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class Traveller
    {
        [DataMember(Name = "Type")]
        [JsonPropertyName("Type")]
        public string Type { get; set; }

        [DataMember(Name = "Price")]
        [JsonPropertyName("Price")]
        public int Price { get; set; }
    }
}
