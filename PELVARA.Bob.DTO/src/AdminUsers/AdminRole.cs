/*
 * A role as an id and name pair, used in AdminUser.Roles and in the list that
 * GetAllAdminRolesResponse returns.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class AdminRole
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }
    }
}
