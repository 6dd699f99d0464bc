/*
 * Reports two integer counts for a bulk cancellation. Nothing here relates them, so any comparison
 * of NumberOfCancelledSubscriptions with NumberOfSubscriptions depends on the code that fills them
 * in.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class CancelAllSubscriptionsResponse
    {
        [DataMember(Name = "numberOfSubscriptions")]
        [JsonPropertyName("numberOfSubscriptions")]
        public int NumberOfSubscriptions { get; set; }

        [DataMember(Name = "numberOfCancelledSubscriptions")]
        [JsonPropertyName("numberOfCancelledSubscriptions")]
        public int NumberOfCancelledSubscriptions { get; set; }
    }
}
