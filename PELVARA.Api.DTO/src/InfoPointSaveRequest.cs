/*
 * Request body for saving an info point, with data annotation attributes that validation checks
 * before the values are used.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO;

[DataContract]
public class InfoPointSaveRequest
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    [IdentifierFormat]
    public int Id { get; set; }

    /// <summary>
    /// Required fails for a null, empty or whitespace-only name, since AllowEmptyStrings defaults
    /// to false.
    /// </summary>
    [DataMember(Name = "name")]
    [JsonPropertyName("name")]
    [Required]
    public string Name { get; set; }

    /// <summary>
    /// This is a plain int here, not the InfoPointType enum that InfoPoint exposes.
    /// </summary>
    [DataMember(Name = "type")]
    [JsonPropertyName("type")]
    public int Type { get; set; }

    [DataMember(Name = "address")]
    [JsonPropertyName("address")]
    public string Address { get; set; }

    /// <summary>
    /// Nullable, so a request may leave the coordinate out.
    /// </summary>
    [DataMember(Name = "coordinate")]
    [JsonPropertyName("coordinate")]
    public CoordinatePair? Coordinate { get; set; }

    [DataMember(Name = "hash")]
    [JsonPropertyName("hash")]
    [Required]
    public string Hash { get; set; }
}
