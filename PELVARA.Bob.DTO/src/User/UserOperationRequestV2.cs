/*
 * Carries a User and the UserOperation to run on it, with a bearer token where the first version
 * had a device id.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserOperationRequestV2
    {
        /// <summary>
        /// Required and EnumDataType only take effect when data-annotation validation runs on the
        /// object, so deserializing alone leaves a missing user as null.
        /// </summary>
        [Required]
        [DataMember(Name = "user")]
        [JsonPropertyName("user")]
        public User User { get; set; }

        [EnumDataType(typeof(UserOperation))]
        [DataMember(Name = "operation")]
        [JsonPropertyName("operation")]
        public UserOperation Op { get; set; }

        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }

        [DataMember(Name = "preBearerAppVersion")]
        [JsonPropertyName("preBearerAppVersion")]
        public bool PreBearerAppVersion { get; set; }
    }
}
