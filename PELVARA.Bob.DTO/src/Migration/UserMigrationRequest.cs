/*
 * Request to migrate a user identified by phone number. Required rejects a missing, empty or
 * whitespace-only number during model validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Migration
{
    [DataContract]
    public class UserMigrationRequest
    {
        [Required]
        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }
    }
}
