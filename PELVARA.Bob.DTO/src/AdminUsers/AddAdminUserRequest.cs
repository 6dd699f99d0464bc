/*
 * Wraps the full AdminUser to create under the single key user.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class AddAdminUserRequest
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public AdminUser User { get; set; }
    }
}
