/*
 * Echoes a correlation id with a flag for the cancel outcome. It has no validation attributes, so
 * nothing here checks either value.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class CancelSubscriptionResponse
    {
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }

        [DataMember(Name = "cancelled")]
        [JsonPropertyName("cancelled")]
        public bool Cancelled { get; set; }
    }
}
