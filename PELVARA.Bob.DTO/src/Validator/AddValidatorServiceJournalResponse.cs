/*
 * Returns the added ValidatorServiceJournal under "entry", in the same shape as the request.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class AddValidatorServiceJournalResponse
    {
        [DataMember(Name = "entry")]
        [JsonPropertyName("entry")]
        public ValidatorServiceJournal Entry { get; set; }
    }
}
