/*
 * A line touched by a deviation, with number, name, optional description, optional journey
 * direction and a TrafficTypeV2.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.Api.DTO.Deviation
{
    [DataContract]
    public class DeviationScopeLineJsonV2
    {
        [ExternalIdentifier]
        [DataMember(Name = "lineNo")]
        [JsonPropertyName("lineNo")]
        public int LineNo { get; set; }

        /// <summary>
        /// The null! initializer only silences the nullable warning; the name stays null until a
        /// caller or deserializer sets it.
        /// </summary>
        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = null!;

        [DataMember(Name = "description")]
        [JsonPropertyName("description")]
        public string? Description { get; set; }

        /// <summary>
        /// Nullable, so a line with no direction serializes as null.
        /// </summary>
        [DataMember(Name = "journeyDirection")]
        [JsonPropertyName("journeyDirection")]
        public int? JourneyDirection { get; set; }


        [DataMember(Name = "traffictype")]
        [JsonPropertyName("traffictype")]
        public TrafficTypeV2 TrafficType { get; set; }
    }
}
