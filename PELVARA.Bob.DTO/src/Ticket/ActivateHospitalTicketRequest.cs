using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Activate hospital ticket request.
    /// </summary>
    [DataContract]
    public class ActivateHospitalTicketRequest
    {
        /// <summary>
        /// Gets or sets app-based correlation identifier.
        /// </summary>
        [Required]
        [CorrelationIdFormat]
        [DataMember(Name = "correlationId")]
        [System.Text.Json.Serialization.JsonPropertyName("correlationId")]
        public string CorrelationId
        {
            // Required and format-checked, so DataAnnotations validation rejects this request when
            // either check fails.
            get; set;
        }

        /// <summary>
        /// Gets or sets Bearer token (JWT's or similar), this can for instance relate to Hospital Ticket.
        /// </summary>
        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [System.Text.Json.Serialization.JsonPropertyName("bearerToken")]
        public string BearerToken
        {
            // Required and validated by BearerTokenFormat before the request is handled.
            get; set;
        }
    }
}
