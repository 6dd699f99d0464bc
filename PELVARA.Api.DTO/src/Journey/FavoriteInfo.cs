/*
 * Carries the lookup result for one favorite trip: its next scheduled departure, an optional
 * real-time departure, a deviation flag and the lines used. DataMember and JsonPropertyName give
 * the same camelCase keys to both serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class FavoriteInfo
  {
    [DataMember(Name = "favoriteId")]
    [JsonPropertyName("favoriteId")]
    public int FavoriteId { get; set; }

    [DataMember(Name = "nextDeparture")]
    [JsonPropertyName("nextDeparture")]
    public DateTime NextDeparture { get; set; }

    /// <summary>
    /// Nullable, so it can be null when no real-time time is set, while NextDeparture always holds
    /// a value (DateTime.MinValue if never assigned).
    /// </summary>
    [DataMember(Name = "nextRealTimeDeparture")]
    [JsonPropertyName("nextRealTimeDeparture")]
    public DateTime? NextRealTimeDeparture { get; set; }

    [DataMember(Name = "nextDepartureHasRealTimeDeviation")]
    [JsonPropertyName("nextDepartureHasRealTimeDeviation")]
    public bool NextDepartureHasRealTimeDeviation { get; set; }

    [DataMember(Name = "linesInRoutes")]
    [JsonPropertyName("linesInRoutes")]
    public IList<string> LinesInRoutes { get; set; }
  }
}
