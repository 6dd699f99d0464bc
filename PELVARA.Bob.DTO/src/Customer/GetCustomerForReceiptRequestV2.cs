/*
 * Second receipt lookup request, naming a ticket purchase instead of a ticket order next to the
 * fund transaction id; an absent key yields 0.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Customer
{
    public class GetCustomerForReceiptRequestV2
    {
        [Identifier]
        [DataMember(Name = "ticketPurchaseId")]
        [JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId { get; set; }

        [Identifier]
        [DataMember(Name = "fundTransactionId")]
        [JsonPropertyName("fundTransactionId")]
        public int FundTransactionId { get; set; }
    }
}
