/*
 * Has the same shape as UserOperationResponse, except that bearer-registration timings under their
 * own wire names replace the device-registration timings.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserOperationResponseV2 : BaseActivityResponse
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public User User { get; set; }

        [DataMember(Name = "opResult")]
        [JsonPropertyName("opResult")]
        public UserOperationResult OpResult { get; set; }

        /// <summary>
        /// The interval is in hours and the allowance in minutes; an unset value serializes as 0,
        /// not as absent.
        /// </summary>
        [DataMember(Name = "registerNewBearerIntervalHours")]
        [JsonPropertyName("registerNewBearerIntervalHours")]
        public int RegisterNewBearerIntervalHours { get; set; }

        [DataMember(Name = "allowRegisterNewBearerInMinutes")]
        [JsonPropertyName("allowRegisterNewBearerInMinutes")]
        public int AllowRegisterNewBearerInMinutes { get; set; }
    }
}
