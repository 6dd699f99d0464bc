/*
 * Verification request that inherits AbstractChecksumRequest and carries a user id, a code and a
 * bearer token, each checked by validation attributes.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO.User
{
    [DataContract]
    public class BellaUserVerifyRequestV2 : AbstractChecksumRequest
    {

        [IdentifierFormat]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        /// <summary>
        /// StringLength(6) sets only a maximum, so codes shorter than six characters still pass
        /// this check.
        /// </summary>
        [Required]
        [StringLength(6)]
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }
}
