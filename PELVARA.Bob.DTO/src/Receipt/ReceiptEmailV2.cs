using System.Runtime.Serialization;
#if NETSTANDARD
using System.Text.Json.Serialization;
#else
using Newtonsoft.Json;
#endif

namespace PELVARA.Bob.DTO.Receipt
{
    [DataContract]
    public class ReceiptEmailV2
    {
        [DataMember(Name = "recipentMailAddress")]
#if NETSTANDARD
        [JsonPropertyName("recipentMailAddress")]
#else
        [JsonProperty("recipentMailAddress")]
#endif
        public string RecipentMailAddress { get; set; }
        [DataMember(Name = "pdfDownloadUrl")]
#if NETSTANDARD
        [JsonPropertyName("pdfDownloadUrl")]
#else
        [JsonProperty("pdfDownloadUrl")]
#endif
        public string PdfDownloadUrl { get; set; }
        [DataMember(Name = "receiptData")]
#if NETSTANDARD
        [JsonPropertyName("receiptData")]
#else
        [JsonProperty("receiptData")]
#endif
        public ReceiptV2 ReceiptData { get; set; }
    }
}
