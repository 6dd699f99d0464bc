/*
 * Returns the AdminRole list under roles, the same key AdminUser uses for its own roles.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class GetAllAdminRolesResponse
    {
        [DataMember(Name = "roles")]
        [JsonPropertyName("roles")]
        public List<AdminRole> Roles { get; set; }
    }
}
