/*
 * Pairs an admin user id with a role id. Both are non-nullable ints with no validation here, so an
 * omitted field arrives as 0.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class AddAdminUserToRoleRequest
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
