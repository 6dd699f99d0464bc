using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// A stop as drawn on the map: its position and how important it is as a place to change.
/// </summary>
[DataContract]
public class StopPointWithMapData
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Name = "latitude")]
    [JsonPropertyName("latitude")]
    public double Latitude { get; set; }

    [DataMember(Name = "longitude")]
    [JsonPropertyName("longitude")]
    public double Longitude { get; set; }

    /// <summary>
    /// Higher for stops where more lines meet; the map shows those first.
    /// </summary>
    [DataMember(Name = "changePriority")]
    [JsonPropertyName("changePriority")]
    public int ChangePriority { get; set; }
}
