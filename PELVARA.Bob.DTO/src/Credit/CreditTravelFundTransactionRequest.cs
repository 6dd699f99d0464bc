/*
 * Request body for crediting one fund transaction of one customer, with an integer amount and a
 * free-text reason; it carries no ticket id.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Credit
{
    [DataContract]
    public class CreditTravelFundTransactionRequest : IWithCustomerUserId, IWithFundTransactionId
    {
        [Identifier]
        [DataMember(Name = "fundTransactionId")]
        [JsonPropertyName("fundTransactionId")]
        public int FundTransactionId { get; set; }

        /// <summary>
        /// Amount100 is a plain int with no validation attribute, so any range check falls to the
        /// code handling the request.
        /// </summary>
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
