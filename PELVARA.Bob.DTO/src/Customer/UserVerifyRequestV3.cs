/*
 * Third verification request, identifying the user by phone number instead of user id and adding
 * an app attestation token, a device type and a CSR.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class UserVerifyRequestV3
    {
        [Required]
        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Required, but unlike UserVerifyRequestV2 it puts no length limit on the code.
        /// </summary>
        [Required]
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }

        [DataMember(Name = "appAttestToken")]
        [JsonPropertyName("appAttestToken")]
        public string AppAttestToken { get; set; }

        /// <summary>
        /// EnumDataType fails validation for any value that is not a defined DeviceType member, for
        /// example an unlisted int cast to DeviceType.
        /// </summary>
        [EnumDataType(typeof(DeviceType))]
        [DataMember(Name = "deviceType")]
        [JsonPropertyName("deviceType")]
        public DeviceType DeviceType { get; set; }

        [DataMember(Name = "csr")]
        [JsonPropertyName("csr")]
        public string Csr { get; set; }
    }
}
