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
    public class ReceiptProductV2
    {
        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string Title { get; set; }
        [DataMember(Name = "zone")]
        [JsonPropertyName("zone")]
        public string Zone { get; set; }
        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public string ProductCategory { get; set; }
        [DataMember(Name = "travellerCategory")]
        [JsonPropertyName("travellerCategory")]
        public string TravellerCategory { get; set; }
        [DataMember(Name = "validMinutes")]
        [JsonPropertyName("validMinutes")]
        public int ValidMinutes { get; set; }
        [DataMember(Name = "fareString")]
        [JsonPropertyName("fareString")]
        public string FareString { get; set; }
    }
}
