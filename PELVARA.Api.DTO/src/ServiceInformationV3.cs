/*
 * Service message with id, text and an optional expiry time. Expires stays null when the input
 * leaves it out.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public class ServiceInformationV3
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "text")]
    [JsonPropertyName("text")]
    public string Text { get; set; }

    [DataMember(Name = "expires")]
    [JsonPropertyName("expires")]
    public DateTime? Expires { get; set; }
}
