/*
 * Request body with a single correlation id, mapped to the same key by both serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Reference
{
    [DataContract]
    public class ReferenceRequest
    {
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }
    }
}
