/*
 * Defines three versions of the verify response. The first returns the user id, contact details,
 * receipt and credit-card flags, and a secret string. V2 adds an app-bearer registration interval
 * in hours, a wait in minutes and a result flag. V3 keeps the user id, credit-card flag, secret
 * and the two interval fields, and drops the phone number, email, automatic-receipt setting and
 * result.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.User
{
    /// <summary>
    /// Base version with no result flag and no interval fields.
    /// </summary>
    [DataContract]
    public class BellaUserVerifyResponse
    {
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }

        [DataMember(Name = "hasCreditcard")]
        [JsonPropertyName("hasCreditcard")]
        public bool HasCreditCard { get; set; }

        /// <summary>
        /// Returned as a plain string in every version of this response.
        /// </summary>
        [DataMember(Name = "secret")]
        [JsonPropertyName("secret")]
        public string Secret { get; set; }
    }

    /// <summary>
    /// Same fields as the base version, plus the two interval fields and a Result bool that reads
    /// as false when absent.
    /// </summary>
    [DataContract]
    public class BellaUserVerifyResponseV2
    {
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }

        [DataMember(Name = "hasCreditcard")]
        [JsonPropertyName("hasCreditcard")]
        public bool HasCreditCard { get; set; }

        [DataMember(Name = "secret")]
        [JsonPropertyName("secret")]
        public string Secret { get; set; }

        /// <summary>
        /// Hours, while the next field is in minutes.
        /// </summary>
        [DataMember(Name = "registerNewAppBearerIntervalHours")]
        [JsonPropertyName("registerNewAppBearerIntervalHours")]
        public int RegisterNewAppBearerIntervalHours { get; set; }

        [DataMember(Name = "allowRegisterNewAppBearerInMinutes")]
        [JsonPropertyName("allowRegisterNewAppBearerInMinutes")]
        public int AllowRegisterNewAppBearerInMinutes { get; set; }

        [DataMember(Name = "result")]
        [JsonPropertyName("result")]
        public bool Result { get; set; }
    }

    /// <summary>
    /// Leaner response: the contact fields and Result are gone, so clients must read those from
    /// another response.
    /// </summary>
    [DataContract]
    public class BellaUserVerifyResponseV3
    {
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "hasCreditcard")]
        [JsonPropertyName("hasCreditcard")]
        public bool HasCreditCard { get; set; }

        [DataMember(Name = "secret")]
        [JsonPropertyName("secret")]
        public string Secret { get; set; }

        [DataMember(Name = "registerNewAppBearerIntervalHours")]
        [JsonPropertyName("registerNewAppBearerIntervalHours")]
        public int RegisterNewAppBearerIntervalHours { get; set; }

        [DataMember(Name = "allowRegisterNewAppBearerInMinutes")]
        [JsonPropertyName("allowRegisterNewAppBearerInMinutes")]
        public int AllowRegisterNewAppBearerInMinutes { get; set; }
    }
}
