/*
 * Upgrade request carrying a csr string, a token, the device type and a bearer token, all marked
 * required.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class UpgradeRequest
    {
        [Required]
        [DataMember(Name = "csr")]
        [JsonPropertyName("csr")]
        public string Csr { get; set; }

        [Required]
        [DataMember(Name = "token")]
        [JsonPropertyName("token")]
        public string Token { get; set; }

        /// <summary>
        /// DeviceType comes from PELVARA.Bob.DTO.Bella, shared with ChallengeRequest.
        /// </summary>
        [Required]
        [DataMember(Name = "deviceType")]
        [JsonPropertyName("deviceType")]
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// Unlike the notification requests, this bearer token has Required but no
        /// BearerTokenFormat check.
        /// </summary>
        [Required]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }
}
