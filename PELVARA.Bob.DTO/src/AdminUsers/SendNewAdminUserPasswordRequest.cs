/*
 * Pairs a user id with a password string under the key password, while ResetUserPasswordRequest
 * carries a passwordHash field instead.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class SendNewAdminUserPasswordRequest
    {
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "password")]
        [JsonPropertyName("password")]
        public string Password { get; set; }
    }
}
