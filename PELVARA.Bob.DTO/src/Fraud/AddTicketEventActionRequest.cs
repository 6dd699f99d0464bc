/*
 * Request body for adding an action to a ticket event. It names the ticket, purchase and customer
 * concerned, the state the caller wants, the state it sees now and a free-text reason. Each
 * property carries matching DataContract and System.Text.Json names, so both serializers use the
 * same keys.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.Ticket;
using PELVARA.Bob.DTO.TicketEvent;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class AddTicketEventActionRequest : IWithCustomerUserId, IWithTicketPurchaseId
    {
        [DataMember(Name = "ticketingEventActionId")]
        [JsonPropertyName("ticketingEventActionId")]
        public int TicketingEventActionId { get; set; }

        [Identifier]
        [DataMember(Name = "ticketId")]
        [JsonPropertyName("ticketId")]
        public string TicketId { get; set; }

        [DataMember(Name = "TicketingEventId")]
        [JsonPropertyName("TicketingEventId")]
        public string TicketingEventId { get; set; }

        [Identifier]
        [DataMember(Name = "ticketPurchaseId")]
        [JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId { get; set; }

        /// <summary>
        /// The property is named CustomerUserId but travels under the key customerId in both
        /// serializers.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int CustomerUserId { get; set; }

        /// <summary>
        /// DesiredState and CurrentState share one enum type, so the two can be compared directly.
        /// </summary>
        [DataMember(Name = "desiredState")]
        [JsonPropertyName("desiredState")]
        public TicketEventActionStatus DesiredState { get; set; }

        [DataMember(Name = "currentState")]
        [JsonPropertyName("currentState")]
        public TicketEventActionStatus CurrentState { get; set; }

        [DataMember(Name = "reason")]
        [JsonPropertyName("reason")]
        public string Reason { get; set; }
    }
}
