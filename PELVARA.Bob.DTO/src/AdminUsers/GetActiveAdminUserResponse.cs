/*
 * Returns the AdminUser under user; nothing in this type stops it from being null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class GetActiveAdminUserResponse
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public AdminUser User { get; set; }
    }
}
