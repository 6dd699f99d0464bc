/*
 * Asks for Swish payment information by correlation id instead of Swish id. The string is not
 * validated here.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishPaymentInfoRequestV2
    {
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }
    }
}
