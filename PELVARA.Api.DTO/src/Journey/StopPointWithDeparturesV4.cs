/*
 * Data only. The same names are kept for DataContract and System.Text.Json, so both serializers
 * map this stop identically.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// A stop with its areas (stop positions) and its next departures.
/// </summary>
[DataContract]
public class StopPointWithDeparturesV4
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Name = "coordinate")]
    [JsonPropertyName("coordinate")]
    public CoordinateV2 Coordinate { get; set; }

    /// <summary>
    /// Plain strings, of the same form as StopPointDepartureV4.Area.
    /// </summary>
    [DataMember(Name = "areas")]
    [JsonPropertyName("areas")]
    public IList<string> Areas { get; set; }

    /// <summary>
    /// Null, not empty, when the payload omits it.
    /// </summary>
    [DataMember(Name = "departures")]
    [JsonPropertyName("departures")]
    public IList<StopPointDepartureV4> Departures { get; set; }
}
