/*
 * Reports the restart outcome as a single bool, which reads false when the field is missing.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class RestartValidatorResponse
    {
        [DataMember(Name = "result")]
        [JsonPropertyName("result")]
        public bool Result { get; set; }
    }
}
