/*
 * Save request for a service message with camelCase keys and the checksum taken from
 * AbstractChecksumRequest. MinBuild, MaxBuild, Start and Stop are nullable and stay null when
 * omitted, while Id is a plain int that defaults to 0.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public class ServiceInformationSaveRequestV2 : AbstractChecksumRequest
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "text")]
    [JsonPropertyName("text")]
    public string Text { get; set; }

    [DataMember(Name = "minBuild")]
    [JsonPropertyName("minBuild")]
    public int? MinBuild { get; set; }

    [DataMember(Name = "maxBuild")]
    [JsonPropertyName("maxBuild")]
    public int? MaxBuild { get; set; }

    [DataMember(Name = "start")]
    [JsonPropertyName("start")]
    public DateTime? Start { get; set; }

    [DataMember(Name = "stop")]
    [JsonPropertyName("stop")]
    public DateTime? Stop { get; set; }

    [DataMember(Name = "platform")]
    [JsonPropertyName("platform")]
    public string Platform { get; set; }
}
