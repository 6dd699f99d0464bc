/*
 * Returns the UserStatus found by a search together with the matching User.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserSearchResponse
    {
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public UserStatus Status { get; set; }

        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public User User { get; set; }
    }
}
