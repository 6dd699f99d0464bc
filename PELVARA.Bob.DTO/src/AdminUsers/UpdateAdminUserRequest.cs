/*
 * Wraps the AdminUser to update under user, in the same shape as AddAdminUserRequest.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class UpdateAdminUserRequest
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public AdminUser User { get; set; }
    }
}
