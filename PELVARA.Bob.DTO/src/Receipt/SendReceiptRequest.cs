using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ModelValidation;
#if NETSTANDARD
using System.Text.Json.Serialization;
#else
using Newtonsoft.Json;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;
#endif

namespace PELVARA.Bob.DTO.Receipt
{
    [DataContract]
    public class SendReceiptRequest : IWithCustomerUserId, IWithTicketOrderId, IWithFundTransactionId
    {
        [Identifier]
        [DataMember(Name = "ticketOrderId")]
        [JsonPropertyName("ticketOrderId")]
        public int TicketOrderId { get; set; }

        [Identifier]
        [DataMember(Name = "fundTransactionId")]
        [JsonPropertyName("fundTransactionId")]
        public int FundTransactionId { get; set; }

        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }
    }
}
