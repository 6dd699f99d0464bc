/*
 * Same shape as AddAdminUserToRoleRequest, naming a user id and a role id. Both arrive as 0 if
 * omitted.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class RemoveAdminUserFromRoleRequest
    {
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "roleId")]
        [JsonPropertyName("roleId")]
        public int RoleId { get; set; }
    }
}
