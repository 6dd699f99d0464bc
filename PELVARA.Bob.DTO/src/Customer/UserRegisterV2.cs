/*
 * Registration, verification and verification-response bodies. The two request types carry
 * data-annotation rules that take effect only when the caller runs validation, such as model
 * binding or Validator.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class UserRegisterRequestV2
    {
        /// <summary>
        /// Required rejects null and, by default, empty strings.
        /// </summary>
        [Required]
        [DataMember(Name = "phonenumber")]
        [JsonPropertyName("phonenumber")]
        public string PhoneNumber { get; set; }

        [CustomEmailAddress]
        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        /// <summary>
        /// A missing key leaves false.
        /// </summary>
        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }
    }

    [DataContract]
    public class UserVerifyRequestV2 
    {
        [IdentifierFormat]
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId  { get; set; }

        /// <summary>
        /// StringLength(4) only caps the length: "1234" passes, "12345" fails, and a shorter code
        /// such as "12" also passes.
        /// </summary>
        [StringLength(4)]
        [Required]
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }

    [DataContract]
    public class UserVerifyResponse
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "certificate")]
        [JsonPropertyName("certificate")]
        public string Certificate { get; set; }
    }
}
