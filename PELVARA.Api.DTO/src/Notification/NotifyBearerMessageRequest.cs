/*
 * Request to send a message to the holder of a bearer token, with inherited checksum fields.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class NotifyBearerMessageRequest : AbstractChecksumRequest
    {
        /// <summary>
        /// Both fields are required, and the token must also pass the BearerTokenFormat check, or
        /// model validation fails.
        /// </summary>
        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }

        [Required]
        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
