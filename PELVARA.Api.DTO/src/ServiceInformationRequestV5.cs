using System;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO;

/// <summary>
/// Carries no JsonPropertyName attributes, so System.Text.Json uses the property names as written,
/// such as "OS" and "PageSize".
/// </summary>
public class ServiceInformationRequestV5
{
    /// <summary>
    /// Hämta endast aktiva servicemeddelanden
    /// </summary>
    [DataMember(Name = "onlyActive")]
    public bool? OnlyActive { get; set; }

    /// <summary>
    /// Klientens operativsystem (som namn) som efterfrågar driftmeddelanden, t.ex. "iOS" eller "Android".
    /// </summary>
    [DataMember(Name = "os")]
    public string OS { get; set; }

    /// <summary>
    /// Klientens applikationsversion (bygge), som heltal.
    /// </summary>
    [DataMember(Name = "build")]
    public int? Build { get; set; }

    /// <summary>
    /// Klientens gällande datum och tid.
    /// </summary>
    [DataMember(Name = "deviceTime")]
    public DateTimeOffset? DeviceTime { get; set; }

    /// <summary>
    /// Antalet meddelanden som efterfrågas.
    /// </summary>
    [DataMember(Name = "pageSize")]
    public int? PageSize { get; set; }

    /// <summary>
    /// Hämta meddelanden med givet offset.
    /// </summary>
    [DataMember(Name = "offset")]
    public int? Offset { get; set; }
}
