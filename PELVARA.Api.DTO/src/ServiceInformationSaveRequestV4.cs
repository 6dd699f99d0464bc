/*
 * Save request that splits the message text into Swedish and English fields, inherits the checksum
 * and adds a creation time.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public class ServiceInformationSaveRequestV4 : AbstractChecksumRequest
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "textSv")]
    [JsonPropertyName("textSv")]
    public string TextSv { get; set; }

    [DataMember(Name = "textEn")]
    [JsonPropertyName("textEn")]
    public string TextEn { get; set; }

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

    /// <summary>
    /// Created is a non-nullable DateTime, so when the input omits it the value stays
    /// default(DateTime), 0001-01-01, rather than null.
    /// </summary>
    [DataMember(Name = "created")]
    [JsonPropertyName("created")]
    public DateTime Created { get; set; }
}
