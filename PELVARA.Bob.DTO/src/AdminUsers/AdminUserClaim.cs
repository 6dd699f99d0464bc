/*
 * A claim as a type and value string pair, the same shape as AdminUserLoginInfo.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class AdminUserClaim
    {
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public string Type { get; set; }

        [DataMember(Name = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}
