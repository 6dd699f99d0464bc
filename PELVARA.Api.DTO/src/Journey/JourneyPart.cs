/*
 * One leg of a route in the older contract: from and to stops, a line number, a travel type as
 * free text and the leg's coordinates. Its keys are Pascal case, unlike the camelCase
 * JourneyPartV2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class JourneyPart
  {
    [DataMember(Name = "From")]
    [JsonPropertyName("From")]
    public Stop From { get; set; }

    [DataMember(Name = "To")]
    [JsonPropertyName("To")]
    public Stop To { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "LineNo")]
    [JsonPropertyName("LineNo")]
    public string LineNo { get; set; }

    [DataMember(Name = "TravelingType")]
    [JsonPropertyName("TravelingType")]
    public string TravelingType { get; set; }

    [DataMember(Name = "Coords")]
    [JsonPropertyName("Coords")]
    public List<Coordinate> Coords { get; set; }
  }
}
