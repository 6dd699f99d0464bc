/*
 * Result of creating a payment: the terminal URL, sent under the key url, and the transaction id.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsCreatePaymentResponse
    {
        [DataMember(Name = "url")]
        [JsonPropertyName("url")]
        public string TerminalUrl { get; set; }
        [DataMember(Name = "transactionId")]
        [JsonPropertyName("transactionId")]
        public string TransactionId { get; set; }
    }
}
