/*
 * Latitude/longitude pair that can only be set through the constructor, which Newtonsoft.Json also
 * uses. A CoordinateV2 converts explicitly by copying both values.
 */
using Newtonsoft.Json;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities;

public struct Coordinate
{
    public double Latitude { get; private set; }
    public double Longitude { get; private set; }
        
    [JsonConstructor]
    public Coordinate(double latitude, double longitude)
    {
        this.Latitude = latitude;
        this.Longitude = longitude;
    }

    public static explicit operator Coordinate(CoordinateV2 v2)
    {
        return new Coordinate(v2.Latitude, v2.Longitude);
    }
}
