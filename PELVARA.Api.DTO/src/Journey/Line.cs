/*
 * Defines two data shapes for a transit line: Line, whose line and train numbers are strings, and
 * LineRequest, which holds only an integer line number.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey;

[DataContract]
[Obsolete("This has been deprecated.")]
public class Line
{
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string        Name        { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "lineNo")]
    [JsonPropertyName("lineNo")]
    public string        LineNo        { get; set; }

    [DataMember(Name = "trainNo")]
    [JsonPropertyName("trainNo")]
    public string        TrainNo        { get; set; }

    [DataMember(Name = "towards")]
    [JsonPropertyName("towards")]
    public string        Towards        { get; set; }

    [DataMember(Name = "trafficType")]
    [JsonPropertyName("trafficType")]
    public TrafficTypeEnum TrafficType { get; set; }
}

/// <summary>
/// There are no DataContract or JsonPropertyName attributes here, so the serializer's default
/// naming decides the key for LineNo.
/// </summary>
public class LineRequest
{
    [ExternalIdentifier]
    public int LineNo { get; set; }
}
