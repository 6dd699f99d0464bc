/*
 * Returns a list of AdminUser under users, each element having the full AdminUser shape.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class GetAllAdminUsersResponse
    {
        [DataMember(Name = "users")]
        [JsonPropertyName("users")]
        public List<AdminUser> Users { get; set; }
    }
}
