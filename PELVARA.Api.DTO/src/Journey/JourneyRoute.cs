/*
 * A route as a list of JourneyPart legs, kept in list order, under the Pascal-case key Parts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class JourneyRoute
  {
    [DataMember(Name = "Parts")]
    [JsonPropertyName("Parts")]
    public List<JourneyPart> Parts { get; set; }
  }
}
