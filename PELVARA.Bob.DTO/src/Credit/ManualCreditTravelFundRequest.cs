/*
 * Request body for manually crediting a customer's travel fund with an integer amount and a
 * free-text reason; it sends no transaction id, while ManualCreditTravelFundResponse carries one
 * back.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Credit
{
    [DataContract]
    public class ManualCreditTravelFundRequest : IWithCustomerUserId
    {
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
