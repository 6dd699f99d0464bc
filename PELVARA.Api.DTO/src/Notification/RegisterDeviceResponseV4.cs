/*
 * Response to a device registration, returning the registration id as its single string field.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class RegisterDeviceResponseV4
    {
        [DataMember(Name = "registrationId")]
        [JsonPropertyName("registrationId")]
        public string RegistrationId { get; set; }
    }
}
