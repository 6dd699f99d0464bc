/*
 * Describes a favorite trip lookup by origin and destination identifiers with stop point types, a
 * search date and time, and a list of traffic types. Unlike FavoriteInfoRequest it carries no
 * coordinates. Validation attributes check both point types and each listed traffic type.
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
  public class FavoriteInfoRequestV2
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
    /// Each item is checked against TrafficTypeEnum, since EnumDataType does not accept a list.
    /// </summary>
    [EnumListDataType(typeof(TrafficTypeEnum))]
    [DataMember(Name = "trafficTypes")]
    [JsonPropertyName("trafficTypes")]
    public IList<TrafficTypeEnum> TrafficTypes { get; set; }

    public FavoriteInfoRequestV2()
    {
      // Starts the list empty so a JSON body without trafficTypes still gives a non-null list; an
      // explicit null in the JSON still replaces it, and the data-contract serializer does not run
      // constructors, so it can leave the list null.
      TrafficTypes = new List<TrafficTypeEnum>();
    }
  }
}
