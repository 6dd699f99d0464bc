/*
 * Refresh request that adds a bearer to the token and key identifier of RefreshRequest, and marks
 * token and bearer as required.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class RefreshRequestV2{
        [Required]
        [DataMember(Name = "token")]
        [JsonPropertyName("token")]
        public string Token { get; set; }

        /// <summary>
        /// KeyIdentifier stays optional, having no Required attribute.
        /// </summary>
        [DataMember(Name = "keyIdentifier")]
        [JsonPropertyName("keyIdentifier")]
        public string KeyIdentifier { get; set; }

        [Required]
        [DataMember(Name = "bearer")]
        [JsonPropertyName("bearer")]
        public string Bearer { get; set; }
    }
}
