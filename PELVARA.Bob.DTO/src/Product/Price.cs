using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;
#if NETSTANDARD
using System.Text.Json.Serialization;
#else
using Newtonsoft.Json;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;
#endif
using System.Collections.Generic;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class Price
    {
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public PaymethodCategory Type { get; set; }

        [DataMember(Name = "value")]
        [JsonPropertyName("value")]
        public int Value { get; set; }

        [DataMember(Name = "bellaTicketOfferIds")]
        [JsonPropertyName("bellaTicketOfferIds")]
        public IList<string> BellaTicketOfferIds { get; set; }

        public Price(PaymethodCategory type, int price, IList<string> bellaTicketOfferIds)
        {
            Type = type;
            Value = price;
            BellaTicketOfferIds = bellaTicketOfferIds;
        }

        public Price()
        {
        }
    }
}
