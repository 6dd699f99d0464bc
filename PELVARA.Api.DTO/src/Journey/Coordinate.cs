using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// Represents GPS coordinate.
/// Warning: this has been deprecated.
/// </summary>
[DataContract]
[Obsolete ("This has been deprecated.")]
public class Coordinate
{
    /// <summary>
    /// Coordinates as strings with capitalised keys, unlike CoordinateV2's doubles.
    /// </summary>
    [DataMember(Name = "Lng")]
    [JsonPropertyName("Lng")]
    public string Lng { get; set; }
        
    [DataMember(Name = "Lat")]
    [JsonPropertyName("Lat")]
    public string Lat { get; set; }
}
