/*
 * Holds one upcoming departure: the scheduled time, an optional real-time time and a deviation
 * flag. Nothing here requires RealTimeDeparture to be set when HasRealTimeDeviation is true.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

[DataContract]
public class NextDeparture
{
    [DataMember(Name = "departure")]
    [JsonPropertyName("departure")]
    public DateTime Departure { get; set; }

    [DataMember(Name = "realTimeDeparture")]
    [JsonPropertyName("realTimeDeparture")]
    public DateTime? RealTimeDeparture { get; set; }

    [DataMember(Name = "hasRealTimeDeviation")]
    [JsonPropertyName("hasRealTimeDeviation")]
    public bool HasRealTimeDeviation { get; set; }
}
