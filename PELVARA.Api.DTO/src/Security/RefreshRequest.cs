/*
 * Refresh request with a token and key identifier and no validation attributes, so either may
 * arrive null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class RefreshRequest
    {
        [DataMember(Name = "token")]
        [JsonPropertyName("token")]
        public string Token { get; set; }

        [DataMember(Name = "keyIdentifier")]
        [JsonPropertyName("keyIdentifier")]
        public string KeyIdentifier { get; set; }
    }
}
