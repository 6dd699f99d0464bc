/*
 * Groups one payment with a list of refunds. SwishPaymentInfoResponseV2 holds two of these, and
 * RefundDetails is null rather than empty when never set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishDetailsResponse
    {
        [DataMember(Name = "paymentDetails")]
        [JsonPropertyName("paymentDetails")]
        public PaymentRequestObject PaymentDetails { get; set; }

        [DataMember(Name = "refundDetails")]
        [JsonPropertyName("refundDetails")]
        public List<RefundObject> RefundDetails { get; set; }
    }
}
