/*
 * Answers a journal-log addition with a whole ValidatorServiceJournal under "entry", not with the
 * single log entry.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class AddValidatorServiceJournalLogResponse
    {
        [DataMember(Name = "entry")]
        [JsonPropertyName("entry")]
        public ValidatorServiceJournal Entry { get; set; }
    }
}
