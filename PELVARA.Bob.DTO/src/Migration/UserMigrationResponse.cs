/*
 * Result of a user migration, pairing a status with the user involved.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.User;

namespace PELVARA.Bob.DTO.Migration
{
    [DataContract]
    public class UserMigrationResponse
    {
        /// <summary>
        /// System.Text.Json uses this constructor to create the object before filling its
        /// properties. The other constructor sets only Status and leaves User null.
        /// </summary>
        public UserMigrationResponse()
        {
        }

        public UserMigrationResponse(UserMigrationStatus status)
        {
            this.Status = status;
        }

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public UserMigrationStatus Status { get; set; }

        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public User.User User { get; set; }
    }
}
