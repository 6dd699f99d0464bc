/*
 * Summarizes one found journey: scheduled and optional real-time departure and arrival times,
 * travel time, number of changes, a key, its route links, origin and destination as plain strings,
 * and zone and ticket data for pricing. Keys are camelCase in both serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Ticket;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class Journey
  {
    public Journey()
    {
      // Starts RouteLinks empty so a new or JSON-read journey without routeLinks has a list to add
      // to; the data-contract serializer does not run constructors and may leave it null.
      RouteLinks = new List<RouteLink>();
    }

    [DataMember(Name = "departureDateTime")]
    [JsonPropertyName("departureDateTime")]
    public DateTime DepartureDateTime { get; set; }

    [DataMember(Name = "arrivalDateTime")]
    [JsonPropertyName("arrivalDateTime")]
    public DateTime ArrivalDateTime { get; set; }

    [DataMember(Name = "travelTime")]
    [JsonPropertyName("travelTime")]
    public int TravelTime { get; set; }

    [DataMember(Name = "noOfChanges")]
    [JsonPropertyName("noOfChanges")]
    public int NoOfChanges { get; set; }

    [DataMember(Name = "journeyKey")]
    [JsonPropertyName("journeyKey")]
    public string JourneyKey { get; set; }

    [DataMember(Name = "routeLinks")]
    [JsonPropertyName("routeLinks")]
    public List<RouteLink> RouteLinks { get; set; }

    [DataMember(Name = "from")]
    [JsonPropertyName("from")]
    public string From { get; set; }

    [DataMember(Name = "to")]
    [JsonPropertyName("to")]
    public string To { get; set; }

    [DataMember(Name = "hasRealtimeDepartureDeviation")]
    [JsonPropertyName("hasRealtimeDepartureDeviation")]
    public bool HasRealtimeDepartureDeviation { get; set; }

    [DataMember(Name = "hasRealtimeArrivalDeviation")]
    [JsonPropertyName("hasRealtimeArrivalDeviation")]
    public bool HasRealtimeArrivalDeviation { get; set; }

    /// <summary>
    /// The real-time times are nullable while their paired deviation flags are plain bools; nothing
    /// here keeps a flag and its time in step.
    /// </summary>
    [DataMember(Name = "realTimeDepartureDateTime")]
    [JsonPropertyName("realTimeDepartureDateTime")]
    public DateTime? RealTimeDepartureDateTime { get; set; }

    [DataMember(Name = "realTimeArrivalDateTime")]
    [JsonPropertyName("realTimeArrivalDateTime")]
    public DateTime? RealTimeArrivalDateTime { get; set; }

    [DataMember(Name = "numberOfZones")]
    [JsonPropertyName("numberOfZones")]
    public int NumberOfZones { get; set; }

    [DataMember(Name = "ticketType")]
    [JsonPropertyName("ticketType")]
    public TicketType TicketType { get; set; }

    /// <summary>
    /// Zones appear twice: as the count NumberOfZones and as this string, whose format this type
    /// does not set.
    /// </summary>
    [DataMember(Name = "priceZoneList")]
    [JsonPropertyName("priceZoneList")]
    public string PriceZoneList { get; set; }
  }
}
