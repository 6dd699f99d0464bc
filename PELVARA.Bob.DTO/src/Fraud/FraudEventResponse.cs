/*
 * Response shape for one fraud event. It holds the fraud action taken, the customer and ticket
 * concerned, the ticket event status, optional blacklist and admin user ids, a free-text reason,
 * the creation time and an active flag. The class has no DataContract attribute, unlike
 * FraudEvent.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.TicketEvent;

namespace PELVARA.Bob.DTO.Fraud
{
    public class FraudEventResponse
    {
        /// <summary>
        /// Id is a string here, while FraudEvent uses a Guid, so values must be formatted or parsed
        /// when mapping between them.
        /// </summary>
        [DataMember(Name = "id"), JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// The specified fraud action. Either customer was added to blacklist or Customer retained history
        /// </summary>
        [DataMember(Name = "action"), JsonPropertyName("action")]
        public FraudAction Action { get; set; } 

        [Identifier]
        [DataMember(Name = "customerId"), JsonPropertyName("customerId")]
        public int CustomerId { get; set; }

        [Identifier]
        [DataMember(Name = "ticketId"), JsonPropertyName("ticketId")]
        public string TicketId { get; set; }

        [DataMember(Name = "ticketEventStatus"), JsonPropertyName("ticketEventStatus")]
        public TicketEventStatus TicketEventStatus { get; set; }

        /// <summary>
        /// TicketingEventId is a string in this response but an int in FraudEvent and a nullable
        /// int in TicketingEventAction, so mapping needs a conversion.
        /// </summary>
        [DataMember(Name = "ticketingEventId"), JsonPropertyName("ticketingEventId")]
        public string TicketingEventId { get; set; }

        /// <summary>
        /// BlacklistId is nullable, so a response can carry no blacklist id at all.
        /// </summary>
        [DataMember(Name = "blacklistId"), JsonPropertyName("blacklistId")]
        public int? BlacklistId { get; set; }

        /// <summary>
        /// AdminUserId is nullable, so a response may have no admin user recorded.
        /// </summary>
        [Identifier]
        [DataMember(Name = "adminUserId"), JsonPropertyName("adminUserId")]
        public int? AdminUserId { get; set; }

        [DataMember(Name = "reason"), JsonPropertyName("reason")]
        public string Reason { get; set; }

        [DataMember(Name = "created"), JsonPropertyName("created")]
        public DateTime Created { get; set; }

        [DataMember(Name = "active"), JsonPropertyName("active")]
        public bool Active { get; set; }
    }
}
