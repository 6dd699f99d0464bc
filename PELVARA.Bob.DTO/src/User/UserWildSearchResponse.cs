/*
 * Returns the users matching a wild search as a list serialized under the singular name "user".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserWildSearchResponse
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public List<User> Users { get; set; }
    }
}
