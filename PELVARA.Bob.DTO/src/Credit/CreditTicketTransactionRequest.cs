/*
 * Request body for crediting one ticket purchase of one customer, carrying an integer amount and a
 * free-text reason.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Credit
{
    [DataContract]
    public class CreditTicketTransactionRequest : IWithCustomerUserId, IWithTicketPurchaseId
    {
        /// <summary>
        /// Each DataMember name matches its JsonPropertyName, so both serializers emit the same
        /// keys; rename them together.
        /// </summary>
        [Identifier]
        [DataMember(Name = "ticketPurchaseId")]
        [JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId { get; set; }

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
