/*
 * Wraps a single TicketV2 for responses, exposed through IHasTicketV2.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketResponseV2 : IHasTicketV2
    {
        [DataMember(Name = "ticket")]
        [JsonPropertyName("ticket")]
        public TicketV2 Ticket { get; set; }
        
        /// <summary>
        /// The parameterless constructor leaves Ticket null, so a response built this way and never
        /// assigned serializes with a null ticket.
        /// </summary>
        public TicketResponseV2() : this(null) {}

        public TicketResponseV2(TicketV2 ticket)
        {
            Ticket = ticket;
        }
    }
}
