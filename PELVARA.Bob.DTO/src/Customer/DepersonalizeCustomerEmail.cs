/*
 * Payload for a mail about depersonalizing a customer: a recipient address plus template data with
 * operator details and an operator icon path. It has the same shape and keys as
 * ManualCreditTravelFundEmail, without the amount.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Operator;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class DepersonalizeCustomerEmail
    {
        [DataMember(Name = "recipentMailAddress")]
        [JsonPropertyName("recipentMailAddress")]
        public string RecipentMailAddress { get; set; }

        [DataMember(Name = "emailData")]
        [JsonPropertyName("emailData")]
        public DepersonalizeCustomerEmailData EmailData { get; set; }
    }

    [DataContract]
    public class DepersonalizeCustomerEmailData
    {
        [DataMember(Name = "operatorInfo")]
        [JsonPropertyName("operatorInfo")]
        public OperatorInfo OperatorInfo { get; set; }

        [DataMember(Name = "operatorIconPath")]
        [JsonPropertyName("operatorIconPath")]
        public string OperatorIconPath { get; set; }
    }
}
