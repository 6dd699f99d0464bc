/*
 * Defines two user registration requests that both inherit AbstractChecksumRequest. Each carries a
 * phone number, an email and an automatic-receipt flag; V3 adds a bearer token, an attest string
 * and a key identifier.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO.User
{
    /// <summary>
    /// Only PhoneNumber is Required, so Email may be null; RequiredAttribute also rejects empty or
    /// whitespace-only strings by default.
    /// </summary>
    [DataContract]
    public class BellaUserRegisterRequestV2 : AbstractChecksumRequest
    {

        /// <summary>
        /// User's phone number
        /// </summary>
        [Required]
        [DataMember(Name = "phonenumber")]
        [JsonPropertyName("phonenumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// User's email address
        /// </summary>
        [CustomEmailAddress] 
        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        /// <summary>
        /// Whether receipts are sent automatically
        /// </summary>
        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }

    }

    /// <summary>
    /// Same three fields and validation as V2, with three extra string fields added at the end.
    /// </summary>
    [DataContract]
    public class BellaUserRegisterRequestV3 : AbstractChecksumRequest
    {

        /// <summary>
        /// User's phone number
        /// </summary>
        [Required]
        [DataMember(Name = "phonenumber")]
        [JsonPropertyName("phonenumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// User's email address
        /// </summary>
        [CustomEmailAddress] 
        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        /// <summary>
        /// Whether receipts are sent automatically
        /// </summary>
        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }

        /// <summary>
        /// The three added fields have no validation attributes, so null or empty values pass model
        /// validation.
        /// </summary>
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }

        [DataMember(Name = "attestString")]
        [JsonPropertyName("attestString")]
        public string AttestString { get; set; }

        [DataMember(Name = "keyIdentifier")]
        [JsonPropertyName("keyIdentifier")]
        public string KeyIdentifier { get; set; }

    }
}
