/*
 * A serializable note made of a string id and its text, both with lowercase keys.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

[DataContract]
public class Note
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public string Id { get; set; }

    [DataMember(Name = "text")]
    [JsonPropertyName("text")]
    public string Text { get; set; }
}
