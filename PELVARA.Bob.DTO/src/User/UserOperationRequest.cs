/*
 * Pairs a User with the UserOperation to apply to it and the caller's device identifier, under
 * "user", "operation" and "deviceId".
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserOperationRequest
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public User User { get; set; }

        [DataMember(Name = "operation")]
        [JsonPropertyName("operation")]
        public UserOperation Op { get; set; }

        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public string DeviceId { get; set; }
    }
}
