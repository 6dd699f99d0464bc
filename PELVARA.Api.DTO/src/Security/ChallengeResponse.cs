/*
 * Answers a challenge request with a Guid nonce and a Pressure value.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class ChallengeResponse
    {
        [DataMember(Name = "nonce")]
        [JsonPropertyName("nonce")]
        public Guid Nonce { get; set; }

        /// <summary>
        /// Pressure resolves from this namespace or an enclosing one, since System declares no such
        /// type.
        /// </summary>
        [DataMember(Name = "pressure")]
        [JsonPropertyName("pressure")]
        public Pressure Pressure { get; set; }
    }
}
