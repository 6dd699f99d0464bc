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
    public class ReceiptCreditDetails
    {
        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string Title { get; set; }
        [DataMember(Name = "productLineTitle")]
        [JsonPropertyName("productLineTitle")]
        public string ProductLineTitle { get; set; }
        [DataMember(Name = "productLineFareString")]
        [JsonPropertyName("productLineFareString")]
        public string ProductLineFareString { get; set; }
        [DataMember(Name = "productLineVatPercent")]
        [JsonPropertyName("productLineVatPercent")]
        public string ProductLineVatPercent { get; set; }
        [DataMember(Name = "productLineTotalTax")]
        [JsonPropertyName("productLineTotalTax")]
        public string ProductLineTotalTax { get; set; }
        [DataMember(Name = "refundString")]
        [JsonPropertyName("refundString")]
        public string RefundString { get; set; }
    }
}
