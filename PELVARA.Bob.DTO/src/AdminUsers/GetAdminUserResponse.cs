/*
 * Returns one AdminUser under user, in the same shape as GetActiveAdminUserResponse.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.AdminUsers
{
    [DataContract]
    public class GetAdminUserResponse
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public AdminUser User { get; set; }
    }
}
