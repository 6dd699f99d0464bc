/*
 * Holds a voucher request keyed by code and bearer token instead of device id, with both fields
 * checked by validation attributes.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class IssueVoucherTicketRequestV3
    {
        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string? Reference { get; set; }

        /// <summary>
        /// The string? type allows null on the object, but Required rejects a null, empty or
        /// whitespace code when the model is validated. A request that passes validation therefore
        /// always has a code.
        /// </summary>
        [Required]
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
