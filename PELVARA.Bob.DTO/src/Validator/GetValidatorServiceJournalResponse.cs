/*
 * Returns a single ValidatorServiceJournal under "journal", with its log entries nested inside.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class GetValidatorServiceJournalResponse
    {
        [DataMember(Name = "journal")]
        [JsonPropertyName("journal")]
        public ValidatorServiceJournal Journal { get; set; }
    }
}
