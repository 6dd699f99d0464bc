/*
 * Carries a correlation id and a bearer token, both Required, so validation fails when either is
 * null, empty or whitespace-only. Each field also has its own format attribute that adds a further
 * check.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class CompleteSubscriptionCreationRequest : IWithBearerToken, IWithoutCustomerUserId
    {
        [Required]
        [CorrelationIdFormat]
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }

        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }
}
