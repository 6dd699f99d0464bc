/*
 * Holds a latitude and a longitude as two doubles under lowercase keys for both serializers;
 * InfoPointSaveRequest uses it as its optional coordinate.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public class CoordinatePair
{
    [DataMember(Name = "latitude")]
    [JsonPropertyName("latitude")]
    public double Latitude { get; set; }

    [DataMember(Name = "longitude")]
    [JsonPropertyName("longitude")]
    public double Longitude { get; set; }
}
