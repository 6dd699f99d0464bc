/*
 * Gives a traveller count for one traveller category id. Count is a plain int with no range check,
 * so 0 or negative values are not rejected here.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.BellaProduct
{
    [DataContract]
    public class Travellers
    {
        [DataMember(Name = "travellerCategoryId")]
        [JsonPropertyName("travellerCategoryId")]
        public int TravellerCategoryId { get; set; }

        [DataMember(Name = "count")]
        [JsonPropertyName("count")]
        public int Count { get; set; }
    }
}
