using System.Runtime.Serialization;
#if NETSTANDARD
using System.Text.Json.Serialization;
#else
using Newtonsoft.Json;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;
#endif

namespace PELVARA.Bob.DTO.Receipt
{
    [DataContract]
    public class SubscriptionEmail
    {
        [Identifier]
        [DataMember(Name = "orderId")]
        [JsonPropertyName("orderId")]
        public int OrderId { get; set; }
        [DataMember(Name = "logoUrl")]
        [JsonPropertyName("logoUrl")]
        public string LogoUrl { get; set; }
        [DataMember(Name = "operatorInfo")]
#if NETSTANDARD
        [JsonPropertyName("operatorInfo")]
#else
        [JsonProperty("operatorInfo")]
#endif
        public Operator.OperatorInfo OperatorInfo { get; set; }
        [DataMember(Name = "operatorIconPath")]
        [JsonPropertyName("operatorIconPath")]
        public string OperatorIconPath { get; set; }
    }
}
