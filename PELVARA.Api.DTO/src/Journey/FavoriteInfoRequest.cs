/*
 * Describes one favorite trip to look up: an origin and a destination, each given as an
 * identifier, a stop point type and a latitude/longitude pair, plus the date and time to search
 * from. The favoriteId also appears on FavoriteInfo, which lets a reply be paired with its
 * request.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class FavoriteInfoRequest
  {
    [DataMember(Name = "favoriteId")]
    [JsonPropertyName("favoriteId")]
    public int FavoriteId { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "fromId")]
    [JsonPropertyName("fromId")]
    public string FromId { get; set; }

    /// <summary>
    /// EnumDataType makes data-annotation validation reject a value that is not a defined
    /// StopPointType member, such as a number cast into the enum.
    /// </summary>
    [EnumDataType(typeof(StopPointType))]
    [DataMember(Name = "fromPointType")] 
    [JsonPropertyName("fromPointType")]
    public StopPointType FromPointType { get; set; }

    /// <summary>
    /// Plain doubles with no range check here; an omitted coordinate arrives as 0.
    /// </summary>
    [DataMember(Name = "fromLocationLat")]
    [JsonPropertyName("fromLocationLat")]
    public double FromLocationLat { get; set; }

    [DataMember(Name = "fromLocationLong")]
    [JsonPropertyName("fromLocationLong")]
    public double FromLocationLong { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "toId")]
    [JsonPropertyName("toId")]
    public string ToId { get; set; }

    [EnumDataType(typeof(StopPointType))]
    [DataMember(Name = "toPointType")]
    [JsonPropertyName("toPointType")]
    public StopPointType ToPointType { get; set; }

    [DataMember(Name = "toLocationLat")]
    [JsonPropertyName("toLocationLat")]
    public double ToLocationLat { get; set; }

    [DataMember(Name = "toLocationLong")]
    [JsonPropertyName("toLocationLong")]
    public double ToLocationLong { get; set; }

    /// <summary>
    /// The property is named JourneyDateTime but travels under the key dateTime in both
    /// serializers.
    /// </summary>
    [DataMember(Name = "dateTime")]
    [JsonPropertyName("dateTime")]
    public DateTime JourneyDateTime { get; set; }
  }
}
