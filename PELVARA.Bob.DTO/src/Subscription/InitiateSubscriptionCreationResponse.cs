/*
 * Returns a result string and a correlation id to the client, and also carries the new
 * subscription's id for server-side use.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class InitiateSubscriptionCreationResponse : BaseActivityResponse
    {
        public InitiateSubscriptionCreationResponse(string result, string correlationId, int subscriptionId)
        {
            Result = result;
            CorrelationId = correlationId;
            SubscriptionId = subscriptionId;
        }

        [DataMember(Name = "result")]
        [JsonPropertyName("result")]
        public string Result { get; set; }

        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }

        /// <summary>
        /// JsonIgnore hides this property from System.Text.Json, and because it has no DataMember
        /// the DataContract serializer skips it too, so neither serializer writes SubscriptionId.
        /// </summary>
        [JsonIgnore]
        public int SubscriptionId { get; set; }
    }
}
