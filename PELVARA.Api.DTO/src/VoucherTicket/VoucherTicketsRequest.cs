using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.Ticket;

#nullable enable

namespace PELVARA.Api.DTO.VoucherTicket
{
    /// <summary>
    /// [Required] rejects a null or empty voucher code. DeviceId is optional.
    /// </summary>
    [DataContract]
    [Obsolete]
    public class VoucherTicketsRequest : AbstractChecksumRequest
    {

        /// <summary>
        /// Voucher code. Max length is 20.
        /// </summary>
        /// <value>Voucher code, max length is 20.</value>
        [Required]
        [StringLength(20)]
        [DataMember(Name = "voucherCode")]
        [JsonPropertyName("voucherCode")]
        public string? VoucherCode { get; set; }

        /// <summary>
        /// Device ID used when purchasing the tickets
        /// </summary>
        [DataMember(Name = "deviceID")]
        [JsonPropertyName("deviceID")]
        public string? DeviceId { get; set; }
    }

    /// <summary>
    /// No [DataContract] on this class, so the DataMember names don't set the JSON keys.
    /// </summary>
    [Obsolete]
    public class VoucherTicketsForUserRequest
    {


        [DataMember(Name = "voucherTicketsRequest")]
        public VoucherTicketsRequest? VoucherTicketsRequest { get; set; }

        /// <summary>
        /// The wire name "voucherTicketsForUserRequest" differs from the property name
        /// IssueVoucherTicketRequest. The same mapping repeats in V2 and V3.
        /// </summary>
        [DataMember(Name = "voucherTicketsForUserRequest")]
        public BellaRequest<IssueVoucherTicketRequest>? IssueVoucherTicketRequest { get; set; }
    }


    /// <summary>
    /// V2 pairs a signed voucher request with the Bella issue request. Both parts are nullable and
    /// neither is required.
    /// </summary>
    public class VoucherTicketsForUserRequestV2
    {


        [DataMember(Name = "voucherTicketsRequest")]
        public SignedRequest<VoucherTicketsRequestV2>? VoucherTicketsRequest { get; set; }

        [DataMember(Name = "voucherTicketsForUserRequest")]
        public BellaRequest<IssueVoucherTicketRequestV2>? IssueVoucherTicketRequest { get; set; }
    }

    public class VoucherTicketsForUserRequestV3
    {


        [DataMember(Name = "voucherTicketsRequest")]
        public SignedRequest<VoucherTicketsRequestV3>? VoucherTicketsRequest { get; set; }

        [DataMember(Name = "voucherTicketsForUserRequest")]
        public BellaRequest<IssueVoucherTicketRequestV3>? IssueVoucherTicketRequest { get; set; }
    }

    /// <summary>
    /// Reference and DeviceId are optional. Only Code is validated, with a maximum of 20
    /// characters.
    /// </summary>
    [DataContract]
    public class VoucherTicketsRequestV2
    {
        /// <summary>
        /// Purchase reference (e.g. ticket stock id). Formerly known as "clientId"
        /// </summary>
        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string? Reference { get; set; }

        /// <summary>
        /// Voucher code. Max length is 20.
        /// </summary>
        [Required]
        [StringLength(20)]
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string? Code { get; set; }

        /// <summary>
        /// Device ID used when purchasing the tickets
        /// </summary>
        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public string? DeviceId { get; set; }
    }

    /// <summary>
    /// V3 drops DeviceId and requires a bearer token in the format checked by BearerTokenFormat.
    /// </summary>
    [DataContract]
    public class VoucherTicketsRequestV3
    {
        /// <summary>
        /// Purchase reference (e.g. ticket stock id). Formerly known as "clientId"
        /// </summary>
        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string? Reference { get; set; }

        /// <summary>
        /// Voucher code. Max length is 20.
        /// </summary>
        [Required]
        [StringLength(20)]
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string? Code { get; set; }

        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string? BearerToken { get; set; }
    }
}
