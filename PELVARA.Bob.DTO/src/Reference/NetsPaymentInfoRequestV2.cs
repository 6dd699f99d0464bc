/*
 * Request body carrying only a correlation id. Both DataContract and System.Text.Json name it
 * correlationId, the same shape as ReferenceRequest.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Reference
{
    [DataContract]
    public class NetsPaymentInfoRequestV2
    {
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }
    }
}
