/*
 * Obsolete single-ticket response that exposes its Ticket through IHasTicket.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    [Obsolete]
    [DataContract]
    public class TicketResponse : IHasTicket
    {
        [DataMember(Name = "ticket")]
        public Ticket Ticket { get; set; }
    }
}
