/*
 * Obsolete checksum request for a purchase, carrying a shared secret and counter, the payment
 * method, the ticket types, an integer price and a reference string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO;

namespace PELVARA.Api.DTO.User
{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class BuyTicketRequest : AbstractChecksumRequest
    {
        [DataMember(Name = "sharedSecret")]
        public string SharedSecret { get; set; }

        /// <summary>
        /// PaymentMethod is an enum without explicit values, so its numeric form depends on member
        /// order.
        /// </summary>
        [DataMember(Name = "paymentMethod")]
        public PaymentMethod PaymentMethod { get; set; }
        
        [DataMember(Name = "counter")]
        public long Counter { get; set; }

        [DataMember(Name = "ticketTypes")]
        public IList<string> TicketTypes { get; set; }
        
        [DataMember(Name = "price")]
        public int Price { get; set; }

        [DataMember(Name = "reference")]
        public string Reference { get; set; }
    }
}
