/*
 * Wraps one ValidatorServiceJournalLog entry to be added, serialized under "entry".
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class AddValidatorServiceJournalLogRequest
    {
        [DataMember(Name = "entry")]
        [JsonPropertyName("entry")]
        public ValidatorServiceJournalLog Entry { get; set; }
    }
}
