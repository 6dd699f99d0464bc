/*
 * Ticket order data used for crediting: its owner, id, payment category, order status, a credited
 * amount and two payment references held as strings.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Credit
{
    [DataContract]
    public class TicketOrderForCrediting
    {
        [DataMember(Name = "paymethodCategory")]
        [JsonPropertyName("paymethodCategory")]
        public PaymethodCategory PaymethodCategory { get; set; }

        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [Identifier]
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Integer amount; it is 0 when the key is absent from the payload.
        /// </summary>
        [DataMember(Name = "creditedAmount100")]
        [JsonPropertyName("creditedAmount100")]
        public int CreditedAmount100 { get; set; }

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public OrderStatus Status { get; set; }

        /// <summary>
        /// Both references are strings that stay null when their key is absent, and nothing here
        /// requires one of them to be set.
        /// </summary>
        [DataMember(Name = "netsTransactionId")]
        [JsonPropertyName("netsTransactionId")]
        public string NetsTransactionId { get; set; }

        [DataMember(Name = "swishId")]
        [JsonPropertyName("swishId")]
        public string SwishId { get; set; }
    }
}
