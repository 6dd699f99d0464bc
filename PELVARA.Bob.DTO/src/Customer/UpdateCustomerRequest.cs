/*
 * Request body for updating a customer: the user data to apply, the customer's id and a
 * device-lock setting.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class UpdateCustomerRequest : IWithCustomerUserId
    {
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public User.User User { get; set; }

        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }

        /// <summary>
        /// Typed as DeviceLock here, while CustomerDetails carries deviceLock as a raw int.
        /// </summary>
        [DataMember(Name = "deviceLock")]
        [JsonPropertyName("deviceLock")]
        public DeviceLock DeviceLock { get; set; }

    }
}
