/*
 * Describes one journey leg with camelCase wire names. Compared with OldRouteLink, it replaces the
 * string times with DateTime values and adds a train number and the stops passed on the way.
 * DataMember and JsonPropertyName carry the same name for each property, so DataContract and
 * System.Text.Json output agree. Both this class and the RouteLinkPoint type it nests are marked
 * Obsolete.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class RouteLink
    {
        [DataMember(Name = "routeLinkKey")]
        [JsonPropertyName("routeLinkKey")]
        public string RouteLinkKey { get; set; }

        [DataMember(Name = "trafficType")]
        [JsonPropertyName("trafficType")]
        public string TrafficType { get; set; }

        [ExternalIdentifier()]
        [DataMember(Name = "lineNo")]
        [JsonPropertyName("lineNo")]
        public string LineNo { get; set; }

        [DataMember(Name = "trainNo")]
        [JsonPropertyName("trainNo")]
        public string TrainNo { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [DataMember(Name = "to")]
        [JsonPropertyName("to")]
        public string To { get; set; }

        [DataMember(Name = "from")]
        [JsonPropertyName("from")]
        public string From { get; set; }

        [DataMember(Name = "stopId")]
        [JsonPropertyName("stopId")]
        public string StopId { get; set; }

        [DataMember(Name = "stopPoint")]
        [JsonPropertyName("stopPoint")]
        public string StopPoint { get; set; }

        [DataMember(Name = "toStopPoint")]
        [JsonPropertyName("toStopPoint")]
        public string ToStopPoint { get; set; }

        /// <summary>
        /// Scheduled times are non-nullable, so a payload that omits one deserializes to
        /// DateTime.MinValue rather than failing; check for that value before comparing times.
        /// </summary>
        [DataMember(Name = "departureDateTime")]
        [JsonPropertyName("departureDateTime")]
        public DateTime DepartureDateTime { get; set; }

        [DataMember(Name = "arrivalDateTime")]
        [JsonPropertyName("arrivalDateTime")]
        public DateTime ArrivalDateTime { get; set; }

        [DataMember(Name = "towards")]
        [JsonPropertyName("towards")]
        public string Towards { get; set; }

        /// <summary>
        /// Real-time values are nullable, so a missing prediction can be told apart from a
        /// scheduled time. For example, a leg with no live data has RealTimeDepartureDateTime null
        /// while DepartureDateTime still holds the timetable value.
        /// </summary>
        [DataMember(Name = "realTimeDepartureDateTime")]
        [JsonPropertyName("realTimeDepartureDateTime")]
        public DateTime? RealTimeDepartureDateTime { get; set; }

        [DataMember(Name = "realTimeArrivalDateTime")]
        [JsonPropertyName("realTimeArrivalDateTime")]
        public DateTime? RealTimeArrivalDateTime { get; set; }

        [DataMember(Name = "hasRealtimeDeviation")]
        [JsonPropertyName("hasRealtimeDeviation")]
        public bool HasRealtimeDeviation { get; set; }

        [DataMember(Name = "isCallTrip")]
        [JsonPropertyName("isCallTrip")]
        public bool IsCallTrip { get; set; }

        [DataMember(Name = "footNotes")]
        [JsonPropertyName("footNotes")]
        public List<FootNote> FootNotes { get; set; }

        /// <summary>
        /// Left null unless it is set or present in the payload, so consumers need a null check
        /// before iterating.
        /// </summary>
        [DataMember(Name = "pointsOnRoute")]
        [JsonPropertyName("pointsOnRoute")]
        public IList<RouteLinkPoint> PointsOnRoute { get; set; }
    }
}
