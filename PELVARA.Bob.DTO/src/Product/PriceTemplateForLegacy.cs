using System.Runtime.Serialization;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.ProductDefinitions;
#if NETSTANDARD
using System.Text.Json.Serialization;
#else
using Newtonsoft.Json;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;
#endif

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class PriceTemplateForLegacy
    {
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public PaymethodCategory Type { get; set; }

        [DataMember(Name = "searchContext")]
        [JsonPropertyName("searchContext")]
        public ProductOffersRequest ProductOffersRequest { get; set; }

        public PriceTemplateForLegacy(PaymethodCategory type, ProductOffersRequest productOffersRequest)
        {
            Type = type;
            ProductOffersRequest = productOffersRequest;
        }
    }
}
