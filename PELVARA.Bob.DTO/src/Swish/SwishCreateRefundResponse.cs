/*
 * Wraps a single RefundObject, which stays null unless it is set or present in incoming JSON.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishCreateRefundResponse
    {
        [DataMember(Name = "refundObject")]
        [JsonPropertyName("refundObject")]
        public RefundObject RefundObject { get; set; }
    }
}
