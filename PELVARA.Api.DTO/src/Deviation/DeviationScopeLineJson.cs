/*
 * Deprecated description of a line touched by a deviation: its number, name, description and a
 * traffic type from the deprecated TrafficTypeEnum.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Deviation
{
    [DataContract]
    [Obsolete("This has been deprecated. Use DeviationScopeLineJsonV2 instead.")]
    public class DeviationScopeLineJson
    {
        [ExternalIdentifier]
        [DataMember(Name = "lineNo")]
        [JsonPropertyName("lineNo")]
        public int LineNo { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [DataMember(Name = "description")]
        [JsonPropertyName("description")]
        public string Description { get; set; }

        /// <summary>
        /// The key is all lowercase, unlike the camel-case keys elsewhere; System.Text.Json writes
        /// the enum as its number by default.
        /// </summary>
        [DataMember(Name = "traffictype")]
        [JsonPropertyName("traffictype")]
        public TrafficTypeEnum TrafficType { get; set; }
    }
}
