/*
 * Carries a GPS position as a latitude/longitude pair of doubles, written under lowercase names by
 * both System.Text.Json and DataContract serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// Represents GPS Coordinate.
/// </summary>
[DataContract]
public struct CoordinateV2
{
    /// <summary>
    /// Chaining to this() zeroes the struct before the property setters run.
    /// </summary>
    public CoordinateV2( double latitude, double longitude ) : this()
    {
        Latitude = latitude;
        Longitude = longitude;
    }

    [JsonPropertyName( "latitude" )]
    [JsonInclude]
    [DataMember( Name = "latitude" )]
    public double Latitude { get; set; }

    [JsonPropertyName( "longitude" )]
    [JsonInclude]
    [DataMember( Name = "longitude" )]
    public double Longitude { get; set; }
}
