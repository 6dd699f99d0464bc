/*
 * Deprecated scope of a deviation: a time window between FromDateTime and ToDateTime, serialized
 * as from and to, plus the stops and V1 lines it covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Deviation
{
    [DataContract]
    [Obsolete("This has been deprecated. Use DeviationScopeJsonV2 instead.")]
    public class DeviationScopeJson
    {
        /// <summary>
        /// Both lists start empty, so a scope that affects no stops or no lines serializes them as
        /// empty arrays instead of null.
        /// </summary>
        public DeviationScopeJson()
        {
            Stops = new List<DeviationScopeStopJson>();
            Lines = new List<DeviationScopeLineJson>();
        }

        [DataMember(Name = "from")]
        [JsonPropertyName("from")]
        public DateTime FromDateTime { get; set; }

        [DataMember(Name = "to")]
        [JsonPropertyName("to")]
        public DateTime ToDateTime { get; set; }

        [DataMember(Name = "stops")]
        [JsonPropertyName("stops")]
        public IList<DeviationScopeStopJson> Stops { get; set; }

        [DataMember(Name = "lines")]
        [JsonPropertyName("lines")]
        public IList<DeviationScopeLineJson> Lines { get; set; }
    }
}
