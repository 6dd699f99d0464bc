/*
 * Response to a bearer registration, returning a registration id as its single string field.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class RegisterBearerResponse
    {
        [DataMember(Name = "registrationId")]
        [JsonPropertyName("registrationId")]
        public string RegistrationId { get; set; }
    }
}
