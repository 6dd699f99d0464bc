/*
 * Holds the fields of a voucher ticket issue request: an optional reference, validity start, code
 * id, code text and device id. All of them are nullable, so any may be left out of the payload.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Obsolete makes the compiler warn at each use of this type, including the property in
    /// IssueVoucherTicketForUserRequest that still refers to it.
    /// </summary>
    [Obsolete]
    [DataContract]
    public class IssueVoucherTicketRequest
    {
        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string? Reference { get; set; }

        [DataMember(Name = "startOfValidity")]
        [JsonPropertyName("startOfValidity")]
        public DateTimeOffset? StartOfValidity { get; set; }

        [DataMember(Name = "codeId")]
        [JsonPropertyName("codeId")]
        public int? CodeId { get; set; }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string? Code { get; set; }

        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public string? DeviceId { get; set; }
    }
}
