/*
 * Holds one stop passed on a route link. Compared with RouteLinkPointV2, it adds a numeric id, a
 * timing-point flag, real-time arrival data and a coordinate. It is the point type nested in both
 * RouteLinkV3 and RouteLinkV4.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    public class RouteLinkPointV3
    {
        /// <summary>
        /// Id is an int here, unlike the string ids of the earlier point types, so under its
        /// default number handling System.Text.Json rejects a JSON string such as "123".
        /// </summary>
        [ExternalIdentifier()]
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }
   
        [DataMember(Name = "area")]
        [JsonPropertyName("area")]
        public string Area { get; set; }

        [DataMember(Name = "arrivalDateTime")]
        [JsonPropertyName("arrivalDateTime")]
        public DateTime ArrivalDateTime { get; set; }

        /// <summary>
        /// JsonIgnore removes this flag from System.Text.Json input and output, while the
        /// DataMember keeps it in DataContract serialization, so the two formats differ by this one
        /// field.
        /// </summary>
        [DataMember(Name = "arrivalIsTimingPoint")]
        [JsonPropertyName("arrivalIsTimingPoint")]
        [JsonIgnore]
        public bool ArrivalIsTimingPoint { get; set; }

        [DataMember(Name = "hasRealTimeArrivalDeviation")]
        [JsonPropertyName("hasRealTimeArrivalDeviation")]
        public bool HasRealTimeArrivalDeviation { get; set; }

        /// <summary>
        /// Null when no live arrival exists; HasRealTimeArrivalDeviation is a separate flag, and
        /// nothing here keeps the two consistent.
        /// </summary>
        [DataMember(Name = "realTimeArrivalDateTime")]
        [JsonPropertyName("realTimeArrivalDateTime")]
        public DateTime? RealTimeArrivalDateTime { get; set; }

        [DataMember(Name = "coordinate")]
        [JsonPropertyName("coordinate")]
        public CoordinateV2 Coordinate { get; set; }
    }
}
