/*
 * Describes one journey leg with versioned line and stop types, plus timing-point and real-time
 * deviation flags for each end. It also carries a cancellation flag, the path as coordinates and
 * attached deviation records. The constructor fills all four collections with empty lists, so a
 * newly built instance serializes them as empty arrays rather than null. The class is marked
 * Obsolete; RouteLinkV4 keeps the same shape but uses newer line and deviation types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Deviation;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class RouteLinkV3
    {
        /// <summary>
        /// System.Text.Json runs this parameterless constructor before setting properties, so lists
        /// the payload omits stay empty, though a JSON null still overwrites them with null.
        /// DataContractSerializer does not run constructors, so with that serializer omitted lists
        /// remain null.
        /// </summary>
        public RouteLinkV3()
        {
            Notes = new List<Note>();
            PointsOnRoute = new List<RouteLinkPointV3>();
            Path = new List<CoordinateV2>();
            Deviations = new List<DeviationJson>();
        }

        [DataMember(Name = "routeLinkKey")]
        [JsonPropertyName("routeLinkKey")]
        public string RouteLinkKey { get; set; }

        [DataMember(Name = "line")]
        [JsonPropertyName("line")]
        public LineV3 Line { get; set; }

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
        /// JsonIgnore hides the arrival timing flag from System.Text.Json only.
        /// DepartureIsTimingPoint has no such attribute, so JSON carries the departure flag but not
        /// this one.
        /// </summary>
        [DataMember(Name = "arrivalIsTimingPoint")]
        [JsonPropertyName("arrivalIsTimingPoint")]
        [JsonIgnore]
        public bool ArrivalIsTimingPoint { get; set; }

        [DataMember(Name = "hasRealTimeArrivalDeviation")]
        [JsonPropertyName("hasRealTimeArrivalDeviation")]
        public bool HasRealTimeArrivalDeviation { get; set; }

        [DataMember(Name = "realTimeArrivalDateTime")]
        [JsonPropertyName("realTimeArrivalDateTime")]
        public DateTime? RealTimeArrivalDateTime { get; set; }

        [DataMember(Name = "walkingDistance")]
        [JsonPropertyName("walkingDistance")]
        public int? WalkingDistance { get; set; }

        [DataMember(Name = "isCallTrip")]
        [JsonPropertyName("isCallTrip")]
        public bool IsCallTrip { get; set; }

        /// <summary>
        /// Independent of the deviation flags and lists; nothing in this class keeps IsCancelled
        /// consistent with Deviations.
        /// </summary>
        [DataMember(Name = "isCancelled")]
        [JsonPropertyName("isCancelled")]
        public bool IsCancelled { get; set; }

        [DataMember(Name = "notes")]
        [JsonPropertyName("notes")]
        public IList<Note> Notes { get; set; }

        [DataMember(Name = "pointsOnRoute")]
        [JsonPropertyName("pointsOnRoute")]
        public IList<RouteLinkPointV3> PointsOnRoute { get; set; }

        /// <summary>
        /// Coordinates along the leg, separate from PointsOnRoute, which lists the stops with their
        /// own coordinates.
        /// </summary>
        [DataMember(Name = "path")]
        [JsonPropertyName("path")]
        public IList<CoordinateV2> Path { get; set; }

        [DataMember(Name = "deviations")]
        [JsonPropertyName("deviations")]
        public IList<DeviationJson> Deviations { get; set; }
    }
}
