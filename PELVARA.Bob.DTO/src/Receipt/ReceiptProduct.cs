using System.Runtime.Serialization;
#if NETSTANDARD
using System.Text.Json.Serialization;
#else
using Newtonsoft.Json;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;
#endif

namespace PELVARA.Bob.DTO.Receipt
{
    [System.Obsolete("This has been deprecated. Use ReceiptProductV2 instead.")]
    [DataContract]
    public class ReceiptProduct
    {
        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string Title { get; set; }
        [DataMember(Name = "validMinutes")]
        [JsonPropertyName("validMinutes")]
        public int ValidMinutes { get; set; }
        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductDefinitions.ProductCategory ProductCategory { get; set; }
        [DataMember(Name = "fareString")]
        [JsonPropertyName("fareString")]
        public string FareString { get; set; }
    }
}
