using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Validation
{
    /// <summary>
    /// PhoneNumber has no [Required] here, so a null number passes model validation. V2 adds that
    /// check.
    /// </summary>
    [DataContract]
    public class PhoneNumberValidationRequest
    {
        /// <summary>
        /// Phone number using this format: "+46701234567" or "0701234567"
        /// </summary>
        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string? PhoneNumber { get; set; }

        /// <summary>
        /// Type of valid number. Valid values are: ANY, DOMESTIC_MOBILE and FOREIGN_MOBILE.
        /// ANY will return true isValid if it's a foreign or domestic number. DOMESTIC_MOBILE
        /// only returns true if the number is a mobile number in Sweden. FOREIGN_MOBILE returns
        /// true when it's a valid foreign phone number that isn't a Swedish number.
        /// </summary>
        [EnumDataType(typeof(PhoneNumberType))]
        [DataMember(Name = "validTypes")]
        [JsonPropertyName("validTypes")]
        public PhoneNumberType ValidTypes { get; set; } = PhoneNumberType.ANY;
    }

    /// <summary>
    /// Same shape as the first version, except that PhoneNumber is required.
    /// </summary>
    [DataContract]
    public class PhoneNumberValidationRequestV2
    {
        /// <summary>
        /// Phone number using this format: "+46701234567" or "0701234567"
        /// </summary>
        [Required]
        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string? PhoneNumber { get; set; }

        /// <summary>
        /// Type of valid number. Valid values are: ANY, DOMESTIC_MOBILE and FOREIGN_MOBILE.
        /// ANY will return true isValid if it's a foreign or domestic number. DOMESTIC_MOBILE
        /// only returns true if the number is a mobile number in Sweden. FOREIGN_MOBILE returns
        /// true when it's a valid foreign phone number that isn't a Swedish number.
        /// </summary>
        [EnumDataType(typeof(PhoneNumberType))]
        [DataMember(Name = "validTypes")]
        [JsonPropertyName("validTypes")]
        public PhoneNumberType ValidTypes { get; set; } = PhoneNumberType.ANY;
    }
}
