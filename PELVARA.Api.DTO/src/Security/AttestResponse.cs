/*
 * Response holding a single certificate string, which the constructor requires.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class AttestResponse
    {
        /// <summary>
        /// No parameterless constructor exists, so every instance is built with a certificate.
        /// </summary>
        public AttestResponse(string certificate)
        {
            Certificate = certificate;
        }

        [DataMember(Name = "certificate")]
        [JsonPropertyName("certificate")]
        public string Certificate { get; set; }
    }
}
