/*
 * Holds a single hash string, serialized as "hash" by both DataContractSerializer and
 * System.Text.Json.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[Obsolete("This has been deprecated.")]
[DataContract]
public class HashPayload
{
    [DataMember(Name = "hash")]
    [JsonPropertyName("hash")]
    public string Hash { get; set; }
}
