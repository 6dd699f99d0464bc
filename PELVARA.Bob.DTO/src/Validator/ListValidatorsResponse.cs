/*
 * Returns ValidatorInfo summaries together with a total, the operator names and a StatusCount.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class ListValidatorsResponse
    {
        /// <summary>
        /// Nullable, so the total can be absent instead of reading 0.
        /// </summary>
        [DataMember(Name = "total")]
        [JsonPropertyName("total")]
        public int? Total { get; set; }

        /// <summary>
        /// Serialized under the singular name "operator".
        /// </summary>
        [DataMember(Name = "operator")]
        [JsonPropertyName("operator")]
        public IEnumerable<string> Operators { get; set; }

        [DataMember(Name = "validators")]
        [JsonPropertyName("validators")]
        public IEnumerable<ValidatorInfo> Validators { get; set; }

        [DataMember(Name = "statusCount")]
        [JsonPropertyName("statusCount")]
        public StatusCount StatusCount { get; set; }
    }
}
