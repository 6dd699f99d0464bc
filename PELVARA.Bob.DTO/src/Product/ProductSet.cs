using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;
#if NETSTANDARD
using JsonProperty = System.Text.Json.Serialization.JsonPropertyNameAttribute;
#else
using Newtonsoft.Json;
#endif

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class ProductSet
    {
        [DataMember(Name = "travellerCategory")]
        [JsonProperty("travellerCategory")]
        public TravellerCategory TravellerCategory { get; set; }

        [DataMember(Name = "paymethodCategory")]
        [JsonProperty("paymethodCategory")]
        public PaymethodCategory PaymethodCategory { get; set; }

        [DataMember(Name = "products")]
        [JsonProperty("products")]
        public IList<Product> Products { get; set; }
    }
}
