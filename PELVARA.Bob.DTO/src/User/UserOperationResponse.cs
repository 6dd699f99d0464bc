/*
 * Returns the User after an operation with its UserOperationResult, and adds two
 * device-registration timings to the members of BaseActivityResponse.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserOperationResponse : BaseActivityResponse
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public User User { get; set; }

        [DataMember(Name = "opResult")]
        [JsonPropertyName("opResult")]
        public UserOperationResult OpResult { get; set; }

        /// <summary>
        /// The two timings use different units, hours for the interval and minutes for the
        /// allowance, and each reads 0 when left unset because both are non-nullable.
        /// </summary>
        [DataMember(Name = "registerNewDeviceIntervalHours")]
        [JsonPropertyName("registerNewDeviceIntervalHours")]
        public int RegisterNewDeviceIntervalHours { get; set; }

        [DataMember(Name = "allowRegisterNewDeviceInMinutes")]
        [JsonPropertyName("allowRegisterNewDeviceInMinutes")]
        public int AllowRegisterNewDeviceInMinutes { get; set; }
    }
}
