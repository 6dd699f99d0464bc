/*
 * Wraps one ValidatorServiceJournal to be added, serialized under "entry".
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class AddValidatorServiceJournalRequest
    {
        [DataMember(Name = "entry")]
        [JsonPropertyName("entry")]
        public ValidatorServiceJournal Entry { get; set; }
    }
}
