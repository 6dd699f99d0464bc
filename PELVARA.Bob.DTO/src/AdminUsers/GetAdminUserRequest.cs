/*
 * Has the same two fields and wire names as GetActiveAdminUserRequest. An omitted userId arrives
 * as 0 because the field is not nullable.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class GetAdminUserRequest
    {
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "username")]
        [JsonPropertyName("username")]
        public string UserName { get; set; }
    }
}
