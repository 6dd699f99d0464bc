/*
 * User details returned to the client. The credit-card flag's JSON name starts with a capital H,
 * unlike the "hasCreditcard" used in the verify responses.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.User
{
    [DataContract]
    public class BellaUserResponse
    {
        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }

        [DataMember(Name = "HasCreditcard")]
        [JsonPropertyName("HasCreditcard")]
        public bool HasCreditCard { get; set; }
    }
}
