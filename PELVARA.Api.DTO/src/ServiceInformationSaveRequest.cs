/*
 * Older save request for a service message, using PascalCase keys and its own Hash field instead
 * of the inherited checksum. The build bounds and the start and stop times are nullable, so each
 * may be left out.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[Obsolete("This has been deprecated.")]
[DataContract]
public class ServiceInformationSaveRequest
{

    [DataMember]
    [JsonPropertyName("Id")]
    public int Id { get; set; }

    [DataMember]
    [JsonPropertyName("Text")]
    public string Text { get; set; }

    [DataMember]
    [JsonPropertyName("MinBuild")]
    public int? MinBuild { get; set; }

    [DataMember]
    [JsonPropertyName("MaxBuild")]
    public int? MaxBuild { get; set; }

    [DataMember]
    [JsonPropertyName("Start")]
    public DateTime? Start { get; set; }

    [DataMember]
    [JsonPropertyName("Stop")]
    public DateTime? Stop { get; set; }

    [DataMember]
    [JsonPropertyName("Platform")]
    public string Platform { get; set; }

    [DataMember]
    [JsonPropertyName("Hash")]
    public string Hash { get; set; }
}
