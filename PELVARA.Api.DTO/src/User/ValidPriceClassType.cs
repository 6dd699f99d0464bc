/*
 * Obsolete pairing of a PriceClassType with an integer quantity, used as the element type of two
 * lists on Ticket.
 */
using System;
using System.Runtime.Serialization;
using PELVARA.Api.DTO.Ticket;

namespace PELVARA.Api.DTO.User
{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class ValidPriceClassType {
        [DataMember(Name = "type")]
        public PriceClassType Type { get; set; }
        
        [DataMember(Name = "quantity")]
        public int Quantity { get; set; }
    }
}
