using System.Collections.Generic;
using System.Runtime.Serialization;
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
    public class PriceClassTemplateForLegacy
    {
        public PriceClassTemplateForLegacy()
        {
            Prices = new List<PriceTemplateForLegacy>();
        }

        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public TravellerCategory TravellerCategory { get; set; }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [DataMember(Name = "prices")]
        [JsonPropertyName("prices")]
        public IList<PriceTemplateForLegacy> Prices { get; set; }
    }
}
