/*
 * Returns a list of TicketV2 entries for a tickets request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketsResponseV2
    {
        [DataMember(Name = "tickets")]
        [JsonPropertyName("tickets")]
        public IList<TicketV2> Tickets { get; set; }

        /// <summary>
        /// The parameterless constructor supplies an empty list, so Tickets is not null unless a
        /// caller passes or assigns null.
        /// </summary>
        public TicketsResponseV2() : this(new List<TicketV2>()) {}
        /// <summary>
        /// The given list is stored by reference, not copied, so later changes by the caller show
        /// up in the response.
        /// </summary>
        public TicketsResponseV2(List<TicketV2> tickets)
        {
            Tickets = tickets;
        }
    }
}
