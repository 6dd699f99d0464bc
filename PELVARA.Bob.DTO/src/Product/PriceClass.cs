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
    public class PriceClass
    {
        public PriceClass()
        {
            Prices = new List<Price>();
        }

        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public TravellerCategory TravellerCategory { get; set; }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [DataMember(Name = "prices")]
        [JsonPropertyName("prices")]
        public IList<Price> Prices { get; set; }
    }
}
