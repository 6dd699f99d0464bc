/*
 * Wraps a User as search input and exposes its Id through IWithCustomerUserId.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserSearchRequest : IWithCustomerUserId
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public User User { get; set; }

        /// <summary>
        /// Reads and writes User.Id directly, so User must be non-null first; JsonIgnore keeps it
        /// out of the payload.
        /// </summary>
        [JsonIgnore]
        public int CustomerUserId { get => User.Id; set => User.Id = value; }
    }
}
