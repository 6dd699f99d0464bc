/*
 * Names a customer by integer id with no validation, so an absent value deserializes as 0.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class GetUserSubscriptionsRequest
    {
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int CustomerId { get; set; }
    }
}
