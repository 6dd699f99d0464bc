/*
 * Same registration id as UnregisterRequest, but without AbstractChecksumRequest as a base, so no
 * checksum fields are carried.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class UnregisterRequestV2
    {
        [Required]
        [DataMember(Name = "registrationId")]
        [JsonPropertyName("registrationId")]
        public string RegistrationId { get; set; }
    }
}
