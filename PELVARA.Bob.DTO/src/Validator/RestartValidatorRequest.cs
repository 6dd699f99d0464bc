/*
 * Names the validator to restart by its certName, which is spelled with a capital N on the wire.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class RestartValidatorRequest
    {
        [DataMember(Name = "certName")]
        [JsonPropertyName("certName")]
        public string CertName { get; set; }
    }
}
