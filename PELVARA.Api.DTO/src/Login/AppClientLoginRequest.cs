/*
 * Request body for an app client login, carrying a bearer token on top of the checksum fields
 * inherited from AbstractChecksumRequest.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO.Login
{
    [DataContract]
    public class AppClientLoginRequest : AbstractChecksumRequest
    {
        /// <summary>
        /// Model validation fails when the token is missing or fails the BearerTokenFormat check.
        /// </summary>
        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }
}
