/*
 * Describes one journey leg using nested objects instead of flat strings: the line is a Line and
 * both ends are StopPoint records. It also holds scheduled and real-time DateTime values, an
 * optional walking distance, notes and the points passed. Each property uses the same camelCase
 * name for DataContract and System.Text.Json. The class is marked Obsolete and nests the StopPoint
 * and RouteLinkPointV2 types, which are also obsolete.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class RouteLinkV2
    {
        [DataMember(Name = "routeLinkKey")]
        [JsonPropertyName("routeLinkKey")]
        public string RouteLinkKey { get; set; }

        [DataMember(Name = "line")]
        [JsonPropertyName("line")]
        public Line Line { get; set; }

        [DataMember(Name = "to")]
        [JsonPropertyName("to")]
        public StopPoint To { get; set; }

        [DataMember(Name = "from")]
        [JsonPropertyName("from")]
        public StopPoint From { get; set; }

        /// <summary>
        /// Scheduled times cannot be null, so an omitted value becomes DateTime.MinValue; the
        /// real-time pair below is nullable so it can signal that no live data exists.
        /// </summary>
        [DataMember(Name = "departureDateTime")]
        [JsonPropertyName("departureDateTime")]
        public DateTime DepartureDateTime { get; set; }

        [DataMember(Name = "arrivalDateTime")]
        [JsonPropertyName("arrivalDateTime")]
        public DateTime ArrivalDateTime { get; set; }

        [DataMember(Name = "realTimeDepartureDateTime")]
        [JsonPropertyName("realTimeDepartureDateTime")]
        public DateTime? RealTimeDepartureDateTime { get; set; }

        [DataMember(Name = "realTimeArrivalDateTime")]
        [JsonPropertyName("realTimeArrivalDateTime")]
        public DateTime? RealTimeArrivalDateTime { get; set; }

        [DataMember(Name = "hasRealtimeDeviation")]
        [JsonPropertyName("hasRealtimeDeviation")]
        public bool HasRealtimeDeviation { get; set; }

        /// <summary>
        /// Nullable, so an absent distance stays distinct from a distance of 0.
        /// </summary>
        [DataMember(Name = "walkingDistance")]
        [JsonPropertyName("walkingDistance")]
        public int? WalkingDistance { get; set; }

        [DataMember(Name = "isCallTrip")]
        [JsonPropertyName("isCallTrip")]
        public bool IsCallTrip { get; set; }

        /// <summary>
        /// No constructor fills these lists, so Notes and PointsOnRoute are null unless set or
        /// supplied.
        /// </summary>
        [DataMember(Name = "notes")]
        [JsonPropertyName("notes")]
        public IList<Note> Notes { get; set; }

        [DataMember(Name = "pointsOnRoute")]
        [JsonPropertyName("pointsOnRoute")]
        public IList<RouteLinkPointV2> PointsOnRoute { get; set; }
    }
}
