/*
 * Identifies one subscription to cancel by correlation id. Required fails validation for a null,
 * empty or whitespace-only string.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class CancelSubscriptionRequest
    {
        [Required]
        [CorrelationIdFormat]
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }
    }
}
