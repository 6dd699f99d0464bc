using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// A kind of traffic (bus, train, walk ...) with the flags that tell how its lines are shown.
/// Replaces the deprecated <see cref="TrafficTypeEnum"/>.
/// </summary>
[DataContract]
public class TrafficTypeV2
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Name = "isWalk")]
    [JsonPropertyName("isWalk")]
    public bool IsWalk { get; set; }

    [DataMember(Name = "isLocalService")]
    [JsonPropertyName("isLocalService")]
    public bool IsLocalService { get; set; }

    [DataMember(Name = "isTrackBound")]
    [JsonPropertyName("isTrackBound")]
    public bool IsTrackBound { get; set; }

    [DataMember(Name = "showNameInsteadOfLineNo")]
    [JsonPropertyName("showNameInsteadOfLineNo")]
    public bool ShowNameInsteadOfLineNo { get; set; }

    [DataMember(Name = "drawLineNoInCircle")]
    [JsonPropertyName("drawLineNoInCircle")]
    public bool DrawLineNoInCircle { get; set; }

    [DataMember(Name = "routeLinkLineDotted")]
    [JsonPropertyName("routeLinkLineDotted")]
    public bool RouteLinkLineDotted { get; set; }
}
