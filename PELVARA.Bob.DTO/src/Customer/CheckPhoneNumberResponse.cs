/*
 * Response holding one flag for a phone-number check, serialized as phoneNumberIsOk by both
 * DataContract and System.Text.Json.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class CheckPhoneNumberResponse
    {
        [DataMember(Name = "phoneNumberIsOk")]
        [JsonPropertyName("phoneNumberIsOk")]
        public bool PhoneNumberIsOk { get; set; }
    }
}
