/*
 * Names the validator to fetch by its string identifier.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class GetValidatorRequest
    {
        [DataMember(Name = "validatorId")]
        [JsonPropertyName("validatorId")]
        public string ValidatorId { get; set; }
    }
}
