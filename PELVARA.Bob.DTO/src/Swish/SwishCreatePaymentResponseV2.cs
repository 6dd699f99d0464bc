/*
 * Returns the correlation id and payment request token of a new Swish payment. Its only
 * constructor takes both values, so any code that builds it must supply them together.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishCreatePaymentResponseV2
    {
        public SwishCreatePaymentResponseV2(string correlationId, string paymentRequestToken)
        {
            CorrelationId = correlationId;
            PaymentRequestToken = paymentRequestToken;
        }

        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }

        [DataMember(Name = "paymentRequestToken")]
        [JsonPropertyName("paymentRequestToken")]
        public string PaymentRequestToken { get; set; }
    }
}
