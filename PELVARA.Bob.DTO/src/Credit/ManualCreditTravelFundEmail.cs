/*
 * Payload for a mail about a manual travel-fund credit: a recipient address plus template data
 * holding operator details, an operator icon path and the credited amount.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Operator;

namespace PELVARA.Bob.DTO.Credit
{
    [DataContract]
    public class ManualCreditTravelFundEmail
    {
        [DataMember(Name = "recipentMailAddress")]
        [JsonPropertyName("recipentMailAddress")]
        public string RecipentMailAddress { get; set; }

        [DataMember(Name = "emailData")]
        [JsonPropertyName("emailData")]
        public ManualCreditTravelFundEmailData EmailData { get; set; }
    }

    [DataContract]
    public class ManualCreditTravelFundEmailData
    {
        [DataMember(Name = "operatorInfo")]
        [JsonPropertyName("operatorInfo")]
        public OperatorInfo OperatorInfo { get; set; }

        [DataMember(Name = "operatorIconPath")]
        [JsonPropertyName("operatorIconPath")]
        public string OperatorIconPath { get; set; }

        /// <summary>
        /// Decimal, unlike the int Amount100 of ManualCreditTravelFundRequest, so the two values
        /// cannot be copied across without a conversion.
        /// </summary>
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public decimal Amount { get; set; }
    }
}
