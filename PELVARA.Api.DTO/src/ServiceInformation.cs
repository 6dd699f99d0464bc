/*
 * Service message holding a text and a timestamp stored as an int, both under PascalCase keys.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[Obsolete("This has been deprecated.")]
[DataContract]
public class ServiceInformation
{

    [DataMember(Name = "Text")]
    [JsonPropertyName("Text")]
    public string Text { get; set; }

    [DataMember(Name = "Timestamp")]
    [JsonPropertyName("Timestamp")]
    public int Timestamp { get; set; }
}
