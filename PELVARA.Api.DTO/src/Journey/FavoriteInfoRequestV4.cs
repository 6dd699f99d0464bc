/*
 * Same lookup fields as FavoriteInfoRequestV3, but traffic types are sent as integer ids under
 * trafficTypeIds instead of enum values, and the type carries no Obsolete mark.
 * FavoriteInfoRequestWrapperV4 and FavoriteInfoRequestWithJourneysV4 both hold it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO.Journey
{
  [DataContract]
  public class FavoriteInfoRequestV4
  {
    [DataMember(Name = "favoriteId")]
    [JsonPropertyName("favoriteId")]
    public int FavoriteId { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "fromId")]
    [JsonPropertyName("fromId")]
    public string FromId { get; set; }

    [EnumDataType(typeof(StopPointType))]
    [DataMember(Name = "fromPointType")]
    [JsonPropertyName("fromPointType")]
    public StopPointType FromPointType { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "toId")]
    [JsonPropertyName("toId")]
    public string ToId { get; set; }

    [EnumDataType(typeof(StopPointType))]
    [DataMember(Name = "toPointType")]
    [JsonPropertyName("toPointType")]
    public StopPointType ToPointType { get; set; }

    [DataMember(Name = "dateTime")]
    [JsonPropertyName("dateTime")]
    public DateTime JourneyDateTime { get; set; }

    /// <summary>
    /// Integer ids replace the enum list, so values here are not limited to TrafficTypeEnum
    /// members.
    /// </summary>
    [IdentifierFormat]
    [DataMember(Name = "trafficTypeIds")]
    [JsonPropertyName("trafficTypeIds")]
    public IList<int> TrafficTypeIds { get; set; }

    public FavoriteInfoRequestV4()
    {
      // Empty by default, so an omitted key gives an empty list under System.Text.Json.
      TrafficTypeIds = new List<int>();
    }
  }
}
