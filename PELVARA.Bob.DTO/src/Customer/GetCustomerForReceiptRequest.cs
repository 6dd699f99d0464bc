/*
 * Request body identifying a receipt's source by ticket order id and fund transaction id; either
 * key left out deserializes as 0.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class GetCustomerForReceiptRequest
    {
        [Identifier]
        [DataMember(Name = "ticketOrderId")]
        [JsonPropertyName("ticketOrderId")]
        public int TicketOrderId { get; set; }

        [Identifier]
        [DataMember(Name = "fundTransactionId")]
        [JsonPropertyName("fundTransactionId")]
        public int FundTransactionId { get; set; }
    }
}
