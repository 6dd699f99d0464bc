/*
 * Returns the new admin user's id in userId, along with the inherited activity items and changed
 * items.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class AddAdminUserResponse : BaseActivityResponse
    {
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }
    }
}
