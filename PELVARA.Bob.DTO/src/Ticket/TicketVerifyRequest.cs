/*
 * Obsolete request that verifies a ticket by its string reference.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    [Obsolete]
    [DataContract]
    public class TicketVerifyRequest
    {
        [DataMember(Name="reference")]
        public string Reference { get; set; }
    }
}
