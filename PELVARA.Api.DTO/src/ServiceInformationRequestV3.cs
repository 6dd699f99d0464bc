using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

/// <summary>
/// Filter the client sends when it asks for service messages.
/// </summary>
[DataContract]
public class ServiceInformationRequestV3
{
    /// <summary>
    /// Klientens operativsystem (som namn) som efterfrågar driftmeddelanden, t.ex. "iOS" eller "Android".
    /// </summary>
    [DataMember(Name = "os")]
    [JsonPropertyName("os")]
    public string OS { get; set; }

    /// <summary>
    /// Klientens applikationsversion (bygge), som heltal.
    /// </summary>
    [DataMember(Name = "build")]
    [JsonPropertyName("build")]
    public int? Build { get; set; }

    /// <summary>
    /// Klientens gällande datum och tid.
    /// </summary>
    [DataMember(Name = "deviceTime")]
    [JsonPropertyName("deviceTime")]
    public DateTimeOffset? DeviceTime { get; set; }
}
