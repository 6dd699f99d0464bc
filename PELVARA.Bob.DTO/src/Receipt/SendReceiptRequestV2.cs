/*
 * Request naming a ticket purchase, fund transaction and customer by integer id. It always uses
 * System.Text.Json names, with no conditional Newtonsoft branch.
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ModelValidation;
using JsonPropertyName = System.Text.Json.Serialization.JsonPropertyNameAttribute;

namespace PELVARA.Bob.DTO.Receipt
{
    [DataContract]
    public class SendReceiptRequestV2: IWithTicketPurchaseId, IWithFundTransactionId, IWithCustomerUserId
    {
        [IdentifierFormat]
        [Identifier]
        [DataMember(Name = "ticketPurchaseId")]
        [JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId { get; set; }

        [IdentifierFormat]
        [Identifier]
        [DataMember(Name = "fundTransactionId")]
        [JsonPropertyName("fundTransactionId")]
        public int FundTransactionId { get; set; }

        /// <summary>
        /// The property is CustomerUserId, but it serializes as "customerId". JSON senders must use
        /// that key, or the value stays at its default of 0.
        /// </summary>
        [IdentifierFormat]
        [Identifier]
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int CustomerUserId { get; set; }
    }
}
