/*
 * Query from a client for service messages, with optional filters and paging. Every field is
 * nullable, so an omitted value stays null and can be told apart from false or zero.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public class ServiceInformationRequestV4
{

    [DataMember(Name = "onlyActive")]
    [JsonPropertyName("onlyActive")]
    public bool? OnlyActive { get; set; }

    [DataMember(Name = "os")]
    [JsonPropertyName("os")]
    public string OS { get; set; }

    [DataMember(Name = "build")]
    [JsonPropertyName("build")]
    public int? Build { get; set; }

    [DataMember(Name = "deviceTime")]
    [JsonPropertyName("deviceTime")]
    public DateTimeOffset? DeviceTime { get; set; }

    [DataMember(Name = "pageSize")]
    [JsonPropertyName("pageSize")]
    public int? PageSize { get; set; }

    [DataMember(Name = "offset")]
    [JsonPropertyName("offset")]
    public int? Offset { get; set; }
}
