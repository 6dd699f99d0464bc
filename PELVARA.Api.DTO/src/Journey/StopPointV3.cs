using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// A stop, address or point found by a search, with a numeric id; the From and To of journeys
/// and route links.
/// </summary>
[DataContract]
public class StopPointV3
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Name = "type")]
    [JsonPropertyName("type")]
    public StopPointType Type { get; set; }

    [DataMember(Name = "coordinate")]
    [JsonPropertyName("coordinate")]
    public CoordinateV2 Coordinate { get; set; }
}
