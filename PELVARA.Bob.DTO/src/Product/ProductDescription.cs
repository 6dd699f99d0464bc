using System.Collections.Generic;
using System.Runtime.Serialization;
#if NETSTANDARD
using System.Text.Json.Serialization;
#else
using Newtonsoft.Json;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;
#endif

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class ProductDescription
    {
        [DataMember(Name = "ProductName")]
        [JsonPropertyName("ProductName")]
        public string ProductName { get; set; }
        [DataMember(Name = "ZonesCount")]
        [JsonPropertyName("ZonesCount")]
        public int? ZonesCount { get; set; }
        [DataMember(Name = "IsAllZones")]
        [JsonPropertyName("IsAllZones")]
        public bool IsAllZones { get; set; }
        [DataMember(Name = "ValidInMinutes")]
        [JsonPropertyName("ValidInMinutes")]
        public int ValidInMinutes { get; set; }
        [DataMember(Name = "Travellers")]
        [JsonPropertyName("Travellers")]
#if NETSTANDARD
        public List<Traveller> Travellers { get; set; }
#else
        public List<Traveller> Travellers { get; set; }
#endif
    }
}
