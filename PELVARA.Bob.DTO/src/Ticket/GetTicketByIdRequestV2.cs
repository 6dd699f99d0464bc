using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// V2 Tickets can be identified by other means (activation code and movable ticket ID) but the ID is quicker.
    /// </summary>
    [DataContract]
    public class GetTicketByIdRequestV2
    {
        /// <summary>
        /// Gets or sets the speculated ID of a ticket.
        /// </summary>
        [Identifier]
        [DataMember(Name = "ticketPurchaseId")]
        [System.Text.Json.Serialization.JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId
        {
            // The value may not match any ticket, so lookups must allow for a miss.
            get; set;
        }
    }
}
