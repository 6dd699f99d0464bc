/*
 * Extends TicketV2 with purchase details: presentations, the customer, creation time, order
 * status, credited amount, Nets and Swish payment ids, and capture status.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.Transaction;

namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketTransaction : TicketV2
    {
        [DataMember(Name = "ticketPresentations")]
        public IList<TicketPresentationV2> TicketPresentations { get; set; }

        [DataMember(Name = "customer")]
        public TransactionCustomer Customer { get; set; }

        /// <summary>
        /// DateTime carries no offset, unlike the DateTimeOffset values used in other requests.
        /// </summary>
        [DataMember(Name = "created")]
        public DateTime Created { get; set; }

        [DataMember(Name = "orderStatus")]
        public OrderStatus OrderStatus { get; set; }
        
        [DataMember(Name = "creditedAmount100")]
        public int CreditedAmount100 { get; set; }

        [DataMember(Name = "netsTransactionId")]
        public string NetsTransactionId { get; set; }

        [DataMember(Name = "swishId")]
        public string SwishId { get; set; }

        /// <summary>
        /// Nullable, so a transaction can have no capture status set.
        /// </summary>
        [DataMember(Name = "paymentCaptureStatus")]
        public PaymentCaptureStatus? PaymentCaptureStatus { get; set; }
    }
}
