/*
 * Describes a line as it runs on one journey. It adds a journey number, a direction, a
 * cancellation flag and a route link key to the LineV3 fields, and it uses TrafficTypeV2 for the
 * traffic type.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey;

[DataContract]
public class LineV4
{
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "lineNo")]
    [JsonPropertyName("lineNo")]
    public int LineNo { get; set; }

    [DataMember(Name = "journeyNo")]
    [JsonPropertyName("journeyNo")]
    public int JourneyNo { get; set; }

    /// <summary>
    /// This is the only nullable number here: an absent direction stays null, while absent LineNo,
    /// JourneyNo and TrainNo values read as 0.
    /// </summary>
    [DataMember(Name = "journeyDirection")]
    [JsonPropertyName("journeyDirection")]
    public int? JourneyDirection { get; set; }

    [DataMember(Name = "isCancelled")]
    [JsonPropertyName("isCancelled")]
    public bool IsCancelled { get; set; }

    [DataMember(Name = "trainNo")]
    [JsonPropertyName("trainNo")]
    public int TrainNo { get; set; }

    [DataMember(Name = "towards")]
    [JsonPropertyName("towards")]
    public string Towards { get; set; }

    [DataMember(Name = "trafficType")]
    [JsonPropertyName("trafficType")]
    public TrafficTypeV2 TrafficType { get; set; }

    /// <summary>
    /// LineVariantRequest holds the same LineNo and RouteLinkKey pair.
    /// </summary>
    [DataMember(Name = "routeLinkKey")]
    [JsonPropertyName("routeLinkKey")]
    public string RouteLinkKey { get; set; }
}
