/*
 * Records one stop passed on a RouteLink: its id, name, stop point text and scheduled arrival,
 * under camelCase names shared by both serializers; its Obsolete message points to
 * RouteLinkPointV3.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated. Use RouteLinkPointV3 insted")]
    public class RouteLinkPoint
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [DataMember(Name = "stopPoint")]
        [JsonPropertyName("stopPoint")]
        public string StopPoint { get; set; }

        /// <summary>
        /// Non-nullable, so an omitted arrival reads as DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "arrivalDateTime")]
        [JsonPropertyName("arrivalDateTime")]
        public DateTime ArrivalDateTime { get; set; }
    }
}
