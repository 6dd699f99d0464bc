/*
 * Returns many ValidatorServiceJournal records as an indexable list under "journals".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class GetValidatorServiceJournalsResponse
    {
        [DataMember(Name = "journals")]
        [JsonPropertyName("journals")]
        public IList<ValidatorServiceJournal> Journals { get; set; }
    }
}
