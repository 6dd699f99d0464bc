/*
 * Has the same fields, keys and validation as FavoriteInfoRequestV2: origin and destination
 * identifiers with stop point types, a search date and time, and a list of traffic types checked
 * item by item against TrafficTypeEnum.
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
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class FavoriteInfoRequestV3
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

    [EnumListDataType(typeof(TrafficTypeEnum))]
    [DataMember(Name = "trafficTypes")]
    [JsonPropertyName("trafficTypes")]
    public IList<TrafficTypeEnum> TrafficTypes { get; set; }

    public FavoriteInfoRequestV3()
    {
      // An omitted trafficTypes key leaves this empty list under System.Text.Json; the
      // data-contract serializer skips constructors and can still leave it null.
      TrafficTypes = new List<TrafficTypeEnum>();
    }
  }
}
