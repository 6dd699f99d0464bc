/*
 * Retailer record with id, type, name, address and coordinate. The "Type" key is capitalized while
 * the others are camelCase, so clients must match that exact casing.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.Api.DTO;

[DataContract]
public class Retailer
{

    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "Type")]
    [JsonPropertyName("Type")]
    public RetailerType Type { get; set; }

    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Name = "address")]
    [JsonPropertyName("address")]
    public string Address { get; set; }

    [DataMember(Name = "coordinate")]
    [JsonPropertyName("coordinate")]
    public CoordinateV2 Coordinate { get; set; }
}
