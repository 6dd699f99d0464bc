/*
 * Current deviation scope. It has the same from and to window and stop list as DeviationScopeJson,
 * but its lines use DeviationScopeLineJsonV2, which adds a journey direction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Deviation
{
    [DataContract]
    public class DeviationScopeJsonV2 
    {
        /// <summary>
        /// Starting both lists empty keeps them non-null for callers that add stops or lines right
        /// away.
        /// </summary>
        public DeviationScopeJsonV2()
        {
            Stops = new List<DeviationScopeStopJson>();
            Lines = new List<DeviationScopeLineJsonV2>();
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
        public IList<DeviationScopeLineJsonV2> Lines { get; set; }
    }
}
