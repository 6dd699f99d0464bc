using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    /// <summary>
    /// Token and Bearer are required by model validation; KeyIdentifier may be left out.
    /// </summary>
    [DataContract]
    public class AttestRequest
    {
        /// <summary>
        /// Token received from App Attest for attestObject.
        /// </summary>
        [Required]
        [DataMember(Name = "token")]
        [JsonPropertyName("token")]
        public string Token { get; set; } = null!;

        /// <summary>
        /// KeyId received from App Attest.
        /// </summary>
        [DataMember(Name = "keyIdentifier")]
        [JsonPropertyName("keyIdentifier")]
        public string? KeyIdentifier { get; set; }

        [Required]
        [DataMember(Name = "bearer")]
        [JsonPropertyName("bearer")]
        public string Bearer { get; set; }
    }
}
