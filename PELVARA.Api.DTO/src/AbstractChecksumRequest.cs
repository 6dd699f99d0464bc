/*
 * Base class that gives derived requests a nullable "checksum" string, named the same for both
 * serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public abstract class AbstractChecksumRequest
{
    [DataMember(Name = "checksum")]
    [JsonPropertyName("checksum")]
    public string? Checksum { get; set; }
}
