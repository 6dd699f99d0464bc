/*
 * Reports the next departure for one favorite, keyed by favoriteId: the scheduled time, an
 * optional real-time time with its deviation flag, the lines used, and flags for timing point,
 * other deviations and cancellation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [DataContract]
  public class FavoriteInfoV3
  {
    [DataMember(Name = "favoriteId")]
    [JsonPropertyName("favoriteId")]
    public int FavoriteId { get; set; }

    [DataMember(Name = "departureDateTime")]
    [JsonPropertyName("departureDateTime")]
    public DateTime DepartureDateTime { get; set; }

    [DataMember(Name = "departureIsTimingPoint")]
    [JsonPropertyName("departureIsTimingPoint")]
    public bool DepartureIsTimingPoint { get; set; }

    [DataMember(Name = "hasRealTimeDepartureDeviation")]
    [JsonPropertyName("hasRealTimeDepartureDeviation")]
    public bool HasRealTimeDepartureDeviation { get; set; }

    /// <summary>
    /// Nullable, so null can mean no real-time time; DepartureDateTime cannot be null.
    /// </summary>
    [DataMember(Name = "realTimeDepartureDateTime")]
    [JsonPropertyName("realTimeDepartureDateTime")]
    public DateTime? RealTimeDepartureDateTime { get; set; }

    [DataMember(Name = "linesInRoutes")]
    [JsonPropertyName("linesInRoutes")]
    public IList<string> LinesInRoutes { get; set; }

    /// <summary>
    /// The wire key is hasDepartureDevation, spelled as written here and differing from the
    /// property name; clients must use that exact key.
    /// </summary>
    [DataMember(Name = "hasDepartureDevation")]
    [JsonPropertyName("hasDepartureDevation")]
    public bool HasDepartureDeviations { get; set; }

    [DataMember(Name = "isCancelled")]
    [JsonPropertyName("isCancelled")]
    public bool IsCancelled { get; set; }
  }
}
