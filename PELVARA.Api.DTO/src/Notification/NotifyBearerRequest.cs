/*
 * Request to notify the holder of one bearer token, without a message text, plus inherited
 * checksum fields.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class NotifyBearerRequest : AbstractChecksumRequest
    {
        /// <summary>
        /// Validated both as required and against BearerTokenFormat.
        /// </summary>
        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }
}
