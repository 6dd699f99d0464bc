/*
 * Carries the inputs of a journey search: origin, destination and an optional via point with their
 * types, a date-time and direction, tuning options as strings, and optional result limits. It has
 * no DataContract or JSON attributes, so any serializer uses its property names as they stand.
 */
using System;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey
{
    public class SearchJourneysRequest
    {
        [ExternalIdentifier]
        public string FromPointId { get; set; }

        public StopPointType FromPointType { get; set; }

        [ExternalIdentifier]
        public string ToPointId { get; set; }

        public StopPointType ToPointType { get; set; }

        /// <summary>
        /// Optional text fields default to the empty string rather than null, so callers can
        /// compare or concatenate them without null checks; FromPointId and ToPointId have no
        /// default and start as null.
        /// </summary>
        [ExternalIdentifier]
        public string ViaPointId { get; set; } = "";

        public DateTime DateTime { get; set; }

        public Direction DirectionType { get; set; }

        public string ChangeTimeType { get; set; } = "";

        public string MaxWalkDistance { get; set; } = "";

        public string WalkSpeedType { get; set; } = "";

        public string PriorityType { get; set; } = "";

        public string TrafficTypes { get; set; } = "";

        /// <summary>
        /// Null leaves a limit unset, which stays distinct from an explicit 0.
        /// </summary>
        public int? BeforeLimit { get; set; }

        public int? AfterLimit { get; set; }
    }
}
