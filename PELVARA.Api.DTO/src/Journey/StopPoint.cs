/*
 * Describes a stop at one end of a RouteLinkV2 leg, with id, name, area, stop type and coordinate
 * under camelCase names; the class is marked Obsolete.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class StopPoint
    {
        /// <summary>
        /// Strings start empty rather than null and Type starts as BusStop. An instance built in
        /// code therefore has no null text fields, and under System.Text.Json a payload that omits
        /// type reads as BusStop.
        /// </summary>
        public StopPoint()
        {
            Id = string.Empty;
            Name = string.Empty;
            Area = string.Empty;
            Type = StopPointType.BusStop;
            // default(CoordinateV2) is null if CoordinateV2 is a class, so Coordinate is the one
            // member this constructor may leave null.
            Coordinate = default(CoordinateV2);
        }

        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [DataMember(Name = "area")]
        [JsonPropertyName("area")]
        public string Area { get; set; }

        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public StopPointType Type { get; set; }

        [DataMember(Name = "coordinate")]
        [JsonPropertyName("coordinate")]
        public CoordinateV2 Coordinate { get; set; }

        /// <summary>
        /// Returns a new instance on each call, so callers can change the result without affecting
        /// other holders.
        /// </summary>
        public static StopPoint Empty()
        {
            return new StopPoint();
        }
    }
}
