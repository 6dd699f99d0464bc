/*
 * One leg of a route: from and to stop points, a line number, the traffic type as a
 * TrafficTypeEnum value rather than JourneyPart's free string, and a list of CoordinateV2 points.
 * Keys are camelCase in both serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class JourneyPartV2
  {
    [DataMember(Name = "from")]
    [JsonPropertyName("from")]
    public StopPoint From { get; set; }

    [DataMember(Name = "to")]
    [JsonPropertyName("to")]
    public StopPoint To { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "lineNo")]
    [JsonPropertyName("lineNo")]
    public string LineNo { get; set; }

    [DataMember(Name = "trafficType")]
    [JsonPropertyName("trafficType")]
    public TrafficTypeEnum TrafficType { get; set; }

    [DataMember(Name = "coordinates")]
    [JsonPropertyName("coordinates")]
    public IList<CoordinateV2> Coordinates { get; set; }
  }
}
