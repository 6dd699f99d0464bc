/*
 * Holds a voucher request with an optional reference, code and device id and an anonymity flag. It
 * carries no code id, no validity start and no validation attributes.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class IssueVoucherTicketRequestV2
    {
        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string? Reference { get; set; }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string? Code { get; set; }

        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public string? DeviceId { get; set; }

        /// <summary>
        /// This is a bool, so a payload that omits the key deserializes as false.
        /// </summary>
        [DataMember(Name = "isAnonymous")]
        [JsonPropertyName("isAnonymous")]
        public bool IsAnonymous { get; set; }
    }
}
