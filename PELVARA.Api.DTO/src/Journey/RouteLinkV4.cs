/*
 * Describes one journey leg in the same shape as RouteLinkV3, with three differences: the line is
 * a LineV4, deviations are DeviationJsonV2 records, and the arrival timing-point flag is no longer
 * hidden from System.Text.Json. Unlike the earlier route link classes in this namespace, it is not
 * marked Obsolete. Each property gets the same camelCase name for DataContract and
 * System.Text.Json.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Deviation;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    public class RouteLinkV4
    {
        /// <summary>
        /// Pre-filled collections mean a new instance serializes notes, pointsOnRoute, path and
        /// deviations as empty arrays. System.Text.Json keeps these lists when a payload omits the
        /// key, but DataContractSerializer skips constructors and leaves them null.
        /// </summary>
        public RouteLinkV4()
        {
            Notes = new List<Note>();
            PointsOnRoute = new List<RouteLinkPointV3>();
            Path = new List<CoordinateV2>();
            Deviations = new List<DeviationJsonV2>();
        }

        [DataMember(Name = "routeLinkKey")]
        [JsonPropertyName("routeLinkKey")]
        public string RouteLinkKey { get; set; }

        [DataMember(Name = "line")]
        [JsonPropertyName("line")]
        public LineV4 Line { get; set; }

        [DataMember(Name = "to")]
        [JsonPropertyName("to")]
        public StopPointV3 To { get; set; }

        [DataMember(Name = "from")]
        [JsonPropertyName("from")]
        public StopPointV3 From { get; set; }

        [DataMember(Name = "departureDateTime")]
        [JsonPropertyName("departureDateTime")]
        public DateTime DepartureDateTime { get; set; }

        [DataMember(Name = "departureIsTimingPoint")]
        [JsonPropertyName("departureIsTimingPoint")]
        public bool DepartureIsTimingPoint { get; set; }

        [DataMember(Name = "hasRealTimeDepartureDeviation")]
        [JsonPropertyName("hasRealTimeDepartureDeviation")]
        public bool HasRealTimeDepartureDeviation { get; set; }

        [DataMember(Name = "realTimeDepartureDateTime")]
        [JsonPropertyName("realTimeDepartureDateTime")]
        public DateTime? RealTimeDepartureDateTime { get; set; }

        [DataMember(Name = "arrivalDateTime")]
        [JsonPropertyName("arrivalDateTime")]
        public DateTime ArrivalDateTime { get; set; }

        /// <summary>
        /// Without JsonIgnore, this flag appears in JSON alongside DepartureIsTimingPoint, so both
        /// ends report timing points in both formats.
        /// </summary>
        [DataMember(Name = "arrivalIsTimingPoint")]
        [JsonPropertyName("arrivalIsTimingPoint")]
        public bool ArrivalIsTimingPoint { get; set; }

        [DataMember(Name = "hasRealTimeArrivalDeviation")]
        [JsonPropertyName("hasRealTimeArrivalDeviation")]
        public bool HasRealTimeArrivalDeviation { get; set; }

        [DataMember(Name = "realTimeArrivalDateTime")]
        [JsonPropertyName("realTimeArrivalDateTime")]
        public DateTime? RealTimeArrivalDateTime { get; set; }

        /// <summary>
        /// Nullable, so a missing distance stays distinct from 0.
        /// </summary>
        [DataMember(Name = "walkingDistance")]
        [JsonPropertyName("walkingDistance")]
        public int? WalkingDistance { get; set; }

        [DataMember(Name = "isCallTrip")]
        [JsonPropertyName("isCallTrip")]
        public bool IsCallTrip { get; set; }

        [DataMember(Name = "isCancelled")]
        [JsonPropertyName("isCancelled")]
        public bool IsCancelled { get; set; }

        [DataMember(Name = "notes")]
        [JsonPropertyName("notes")]
        public IList<Note> Notes { get; set; }

        /// <summary>
        /// Reuses RouteLinkPointV3, whose own arrival timing flag is still hidden from
        /// System.Text.Json, so per-point timing flags do not appear in JSON even though the
        /// leg-level one does.
        /// </summary>
        [DataMember(Name = "pointsOnRoute")]
        [JsonPropertyName("pointsOnRoute")]
        public IList<RouteLinkPointV3> PointsOnRoute { get; set; }

        [DataMember(Name = "path")]
        [JsonPropertyName("path")]
        public IList<CoordinateV2> Path { get; set; }

        [DataMember(Name = "deviations")]
        [JsonPropertyName("deviations")]
        public IList<DeviationJsonV2> Deviations { get; set; }
    }
}
