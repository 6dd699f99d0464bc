/*
 * Holds only a bearer token. It is marked Required, so a null, empty or whitespace-only token
 * fails validation, and BearerTokenFormat adds its own check.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class GetSubscriptionsRequest : IWithBearerToken
    {
        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }
}
