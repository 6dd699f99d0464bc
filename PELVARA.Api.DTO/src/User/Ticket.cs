/*
 * Obsolete ticket contract carrying identifiers, creation and optional activation times, validity,
 * price, two pairs of price-class lists, and data and verifier strings. Each older list has a
 * newer counterpart of the same element type under a different key, so both keys can appear in one
 * payload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.User
{
    [Obsolete("This has been replaced by DTOs from bella")]
    [DataContract]
    public class Ticket
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }
        
        [DataMember(Name = "transactionId")]
        public int TransactionId { get; set; }
        
        [DataMember(Name = "created")]
        public DateTime Created { get; set; }
        
        /// <summary>
        /// Nullable, so a ticket without an activation time can be represented; Created has no such
        /// case and holds DateTime.MinValue if never assigned.
        /// </summary>
        [DataMember(Name = "activated")]
        public DateTime? Activated { get; set; }
        
        [DataMember(Name = "validity")]
        public int Validity { get; set; }
        
        [DataMember(Name = "price")]
        public int Price { get; set; }

        /// <summary>
        /// IsRequired=false lets a payload omit this key without a deserialization error; the same
        /// holds for ticketTypes below.
        /// </summary>
        [Obsolete("This property is deprecated, Use ValidPriceClassTypes instead")]
        [DataMember(Name = "priceClasses", IsRequired=false)]
        public IList<ValidPriceClassType> PriceClasses { get; set; }
        
        [Obsolete("This property is deprecated, Use ValidPriceClasses instead")]
        [DataMember(Name = "ticketTypes", IsRequired=false)]
        public IList<ValidPriceClass> TicketTypes { get; set; }


        [DataMember(Name = "validPriceClassTypes" )]
        public IList<ValidPriceClassType> ValidPriceClassTypes { get; set; }


        [DataMember(Name = "validPriceClasses")]
        public IList<ValidPriceClass> ValidPriceClasses { get; set; }

        [DataMember(Name = "data")]
        public string Data { get; set; }
        
        [DataMember(Name = "verifier")]
        public string Verifier { get; set; }
    }
}
