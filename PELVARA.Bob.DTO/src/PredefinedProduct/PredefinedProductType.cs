/*
 * Pairs one predefined type with its products, both as a flat Products list and as Groups that
 * each hold their own products. Either list stays null if its key is absent from the payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.PredefinedProduct
{
    [DataContract]
    public class PredefinedProductType
    {
    
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public PredefinedType Type { get; set; }

        [DataMember(Name = "products")]
        [JsonPropertyName("products")]
        public IList<PredefinedProduct> Products { get; set; }

        [DataMember(Name = "groups")]
        [JsonPropertyName("groups")]
        public IList<PredefinedProductGroup> Groups { get; set; }
    }
}
