/*
 * Returns validator log lines as a sequence of ValidatorLog items under "searchResult".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class GetValidatorLogsResponse
    {
        [DataMember(Name = "searchResult")]
        [JsonPropertyName("searchResult")]
        public IEnumerable<ValidatorLog> SearchResult { get; set; }
    }
}
