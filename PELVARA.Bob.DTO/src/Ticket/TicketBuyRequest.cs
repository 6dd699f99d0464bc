/*
 * Obsolete ticket purchase request that gives the product ids, a price, a reference, a counter, a
 * payment method category and an optional start of validity. It also carries a Swish id and a Nets
 * transaction id for the payment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Ticket
{
    [Obsolete]
    [DataContract]
    public class TicketBuyRequest
    {
        [DataMember(Name = "productIds")]
        public IList<string> ProductIds { get; set; }

        [DataMember(Name = "price100")]
        public int Price100 { get; set; }

        [DataMember(Name = "reference")]
        public string Reference { get; set; }

        [DataMember(Name = "counter")]
        public int Counter { get; set; }

        [DataMember(Name = "paymethodCategory")]
        public PaymethodCategory PaymethodCategory { get; set; }

        /// <summary>
        /// This is DateTimeOffset? and keeps the offset, whereas the payment requests use
        /// DateTime?.
        /// </summary>
        [DataMember(Name = "startOfValidity")]
        public DateTimeOffset? StartOfValidity { get; set; }

        [DataMember(Name = "swishId")]
        public string SwishId { get; set; }

        [DataMember(Name = "netsTransactionId")]
        public string NetsTransactionId { get; set; }
    }
}
