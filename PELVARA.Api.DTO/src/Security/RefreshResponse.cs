/*
 * Response to a refresh, holding one certificate string.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class RefreshResponse
    {
        /// <summary>
        /// As the only constructor, it makes the certificate an argument to every creation.
        /// </summary>
        public RefreshResponse(string certificate)
        {
            Certificate = certificate;
        }

        [DataMember(Name = "certificate")]
        [JsonPropertyName("certificate")]
        public string Certificate { get; set; }
    }
}
