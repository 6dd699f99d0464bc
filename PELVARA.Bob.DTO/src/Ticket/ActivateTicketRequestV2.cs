using System.Runtime.Serialization; // For DataContract, DataMember
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.ActivityLogging; // For IWithTicketPurchaseId
using System.Text.Json.Serialization; // For JsonIgnore

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Activate ticket request version 2, with added DeviceId parameter.
    /// </summary>
    [DataContract]
    public class ActivateTicketRequestV2 : IWithTicketPurchaseId, IWithDeviceId
    {
        /// <summary>
        /// The id of the ticket to activate.
        /// </summary>
        [Identifier]
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the device.id (same as on order.device_id).
        /// </summary>
        [DataMember(Name = "deviceId")]
        [System.Text.Json.Serialization.JsonPropertyName("deviceId")]
        public string DeviceId
        {
            // Not marked Required, so validation lets a request through with no device id.
            get; set;
        }

        /// <summary>
        /// JsonIgnore keeps this alias off the wire; it has no DataMember, so DataContract
        /// serializers skip it too.
        /// </summary>
        [JsonIgnore]
        public int TicketPurchaseId
        {
            get
            {
                // An alias for Id that satisfies IWithTicketPurchaseId; reading it or setting it
                // always goes through the single Id value.
                return Id;
            }

            set
            {
                Id = value;
            }
        }
    }
}
