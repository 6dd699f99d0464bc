/*
 * Request for a challenge, naming the device type and the bearer it belongs to.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class ChallengeRequest
    {
        /// <summary>
        /// DeviceType comes from PELVARA.Bob.DTO.Bella, the same type UpgradeRequest uses.
        /// </summary>
        [Required]
        [DataMember(Name = "deviceType")]
        [JsonPropertyName("deviceType")]
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// Bearer is a plain string without the BearerTokenFormat check used by the notification
        /// requests.
        /// </summary>
        [Required]
        [DataMember(Name = "bearer")]
        [JsonPropertyName("bearer")]
        public string Bearer { get; set; }
    }
}
