/*
 * Reports an error message from a device, tied to a bearer; both fields are required and checked
 * only for presence.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class DeviceErrorRequest
    {
        [Required]
        [DataMember(Name = "bearer")]
        [JsonPropertyName("bearer")]
        public string Bearer { get; set; }

        [Required]
        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
