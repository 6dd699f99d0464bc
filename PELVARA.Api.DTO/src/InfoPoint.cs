/*
 * Info point as sent to clients, with id, type, name, address, coordinate and an active flag, each
 * under an explicit serializer name.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Journey;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO;

[DataContract]
public class InfoPoint
{

    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    /// <summary>
    /// The property is named pointType but is written as "Type" with a capital T, unlike the other
    /// camelCase keys, so clients must use that exact key.
    /// </summary>
    [DataMember(Name = "Type")]
    [JsonPropertyName("Type")]
    public InfoPointType pointType { get; set; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Name = "address")]
    [JsonPropertyName("address")]
    public string Address { get; set; }

    [DataMember(Name = "coordinate")]
    [JsonPropertyName("coordinate")]
    public CoordinateV2 Coordinate { get; set; }

    [DataMember(Name = "active")]
    [JsonPropertyName("active")]
    public bool Active { get; set; }
}
