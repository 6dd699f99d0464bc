/*
 * Request body for a credit tied to both a fund transaction and a ticket order of one customer,
 * with an integer amount and a free-text reason.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Credit
{
    [DataContract]
    public class CreditTransactionRequest : IWithCustomerUserId, IWithTicketOrderId, IWithFundTransactionId
    {
        /// <summary>
        /// Unlike the ticket-purchase and travel-fund credit requests, this one carries two
        /// transaction ids; an id missing from the payload deserializes as 0.
        /// </summary>
        [Identifier]
        [DataMember(Name = "fundTransactionId")]
        [JsonPropertyName("fundTransactionId")]
        public int FundTransactionId { get; set; }

        [Identifier]
        [DataMember(Name = "ticketOrderId")]
        [JsonPropertyName("ticketOrderId")]
        public int TicketOrderId { get; set; }

        [DataMember(Name = "amount100")]
        [JsonPropertyName("amount100")]
        public int Amount100 { get; set; }

        [DataMember(Name = "reason")]
        [JsonPropertyName("reason")]
        public string Reason { get; set; }

        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }
    }    
}
