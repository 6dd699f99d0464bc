using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// A line variant (one route link key) with the stops it calls at and the path it runs along.
/// </summary>
[DataContract]
public class TrafficLineV4
{
    [DataMember(Name = "lineNo")]
    [JsonPropertyName("lineNo")]
    public int LineNo { get; set; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Name = "towards")]
    [JsonPropertyName("towards")]
    public string Towards { get; set; }

    [DataMember(Name = "routeLinkKey")]
    [JsonPropertyName("routeLinkKey")]
    public string RouteLinkKey { get; set; }

    [DataMember(Name = "trafficType")]
    [JsonPropertyName("trafficType")]
    public TrafficTypeV2 TrafficType { get; set; }

    [DataMember(Name = "stopPoints")]
    [JsonPropertyName("stopPoints")]
    public IList<StopPointV3> StopPoints { get; set; }

    [DataMember(Name = "path")]
    [JsonPropertyName("path")]
    public IList<CoordinateV2> Path { get; set; }
}
