/*
 * Pairs a user id with a passwordHash string. Its wire name is camelCase, unlike the capitalized
 * PasswordHash key on AdminUser.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class ResetUserPasswordRequest
    {
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "passwordHash")]
        [JsonPropertyName("passwordHash")]
        public string PasswordHash { get; set; }
    }
}
