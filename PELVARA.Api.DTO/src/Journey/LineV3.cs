/*
 * Describes a line with the same keys as Line, except that LineNo and TrainNo are int rather than
 * string, so their JSON values are numbers.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey;

[DataContract]
[Obsolete("This has been deprecated.")]
public class LineV3
{
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string        Name        { get; set; }

    /// <summary>
    /// Both LineNo and TrainNo are non-nullable ints, so a missing key leaves each of them at 0.
    /// </summary>
    [ExternalIdentifier]
    [DataMember(Name = "lineNo")]
    [JsonPropertyName("lineNo")]
    public int        LineNo        { get; set; }

    [DataMember(Name = "trainNo")]
    [JsonPropertyName("trainNo")]
    public int        TrainNo        { get; set; }

    [DataMember(Name = "towards")]
    [JsonPropertyName("towards")]
    public string        Towards        { get; set; }

    [DataMember(Name = "trafficType")]
    [JsonPropertyName("trafficType")]
    public TrafficTypeEnum TrafficType { get; set; }
}
