/*
 * Request to remove a notification registration by id, with inherited checksum fields.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class UnregisterRequest : AbstractChecksumRequest
    {
        /// <summary>
        /// Required, so a missing id fails model validation.
        /// </summary>
        [Required]
        [DataMember(Name = "registrationId")]
        [JsonPropertyName("registrationId")]
        public string RegistrationId { get; set; }
    }
}
