/*
 * Asks for the tickets of a device and, optionally, a user, and exposes both through the customer
 * user and device id interfaces.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketsRequestV2 : IWithCustomerUserId, IWithDeviceId
    {
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int? UserId { get; set; }
        
        /// <summary>
        /// JsonIgnore keeps this property out of JSON. Having no DataMember keeps it out of
        /// DataContract output as well, so only userId travels.
        /// </summary>
        [JsonIgnore]
        public int CustomerUserId
        {
            // A missing user id reads as 0, so interface consumers see 0 instead of null.
            get => UserId ?? 0;
            // Setting always stores a value, so after any write UserId is never null. Writing 0
            // turns a null into 0, which then serializes as 0.
            set => UserId = value;
        }

        [Required]
        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public string DeviceId { get; set; } = null!;
    }
}
