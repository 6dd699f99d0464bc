/*
 * Obsolete ticket list response and the TicketFilter enum.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    [Obsolete]
    [DataContract]
    public class TicketsResponse
    {
        [DataMember(Name = "tickets")]
        public IList<Ticket> Tickets { get; set; }
    }

    public enum TicketFilter
    {
        /// <summary>
        /// All is 0, so an unset filter means All; the rest follow as 1, 2 and 3.
        /// </summary>
        All = 0,
        Active,
        Activated,
        NonActivated
    }
}
