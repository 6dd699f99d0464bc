/*
 * Request envelope with a signable header and a checksum. Payload has no DataMember and is marked
 * JsonIgnore, so neither serializer writes or reads it.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Api.DTO;

[DataContract]
public class GeneralRequest
{
    [DataMember(Name = "header")]
    [JsonPropertyName("header")]
    public SignableHeader Header { get; set; }

    [DataMember(Name = "checksum")]
    [JsonPropertyName("checksum")]
    public string Checksum { get; set; }

    [JsonIgnore]
    public object Payload { get; set; }
}
