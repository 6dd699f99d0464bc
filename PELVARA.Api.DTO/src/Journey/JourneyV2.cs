/*
 * Describes one found journey with StopPoint objects for origin and destination instead of the
 * strings used by Journey, scheduled and optional real-time times for both ends, travel time,
 * number of changes, the RouteLinkV2 links, and price data as a zone list string, a TicketTypeV2
 * and ZoneV2 entries. All keys are camelCase in both serializers.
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
  public class JourneyV2
  {
    public JourneyV2()
    {
      // RouteLinks starts empty, while Zones has no default and stays null until set or read.
      RouteLinks = new List<RouteLinkV2>();
    }

    [DataMember(Name = "journeyKey")]
    [JsonPropertyName("journeyKey")]
    public string JourneyKey { get; set; }

    [DataMember(Name = "from")]
    [JsonPropertyName("from")]
    public StopPoint From { get; set; }

    [DataMember(Name = "to")]
    [JsonPropertyName("to")]
    public StopPoint To { get; set; }

    [DataMember(Name = "departureDateTime")]
    [JsonPropertyName("departureDateTime")]
    public DateTime DepartureDateTime { get; set; }

    [DataMember(Name = "hasRealTimeDepartureDeviation")]
    [JsonPropertyName("hasRealTimeDepartureDeviation")]
    public bool HasRealTimeDepartureDeviation { get; set; }

    /// <summary>
    /// Null when no real-time departure is given; check HasRealTimeDepartureDeviation separately,
    /// as this type does not tie the two together.
    /// </summary>
    [DataMember(Name = "realTimeDepartureDateTime")]
    [JsonPropertyName("realTimeDepartureDateTime")]
    public DateTime? RealTimeDepartureDateTime { get; set; }

    [DataMember(Name = "arrivalDateTime")]
    [JsonPropertyName("arrivalDateTime")]
    public DateTime ArrivalDateTime { get; set; }

    [DataMember(Name = "hasRealTimeArrivalDeviation")]
    [JsonPropertyName("hasRealTimeArrivalDeviation")]
    public bool HasRealTimeArrivalDeviation { get; set; }

    [DataMember(Name = "realTimeArrivalDateTime")]
    [JsonPropertyName("realTimeArrivalDateTime")]
    public DateTime? RealTimeArrivalDateTime { get; set; }

    [DataMember(Name = "travelTime")]
    [JsonPropertyName("travelTime")]
    public int TravelTime { get; set; }

    [DataMember(Name = "routeLinks")]
    [JsonPropertyName("routeLinks")]
    public IList<RouteLinkV2> RouteLinks { get; set; }

    [DataMember(Name = "priceZoneList")]
    [JsonPropertyName("priceZoneList")]
    public string PriceZoneList { get; set; }

    [DataMember(Name = "ticketType")]
    [JsonPropertyName("ticketType")]
    public TicketTypeV2 TicketType { get; set; }

    [DataMember(Name = "noOfChanges")]
    [JsonPropertyName("noOfChanges")]
    public int NoOfChanges { get; set; }

    /// <summary>
    /// Takes the place of Journey's NumberOfZones count with a list of ZoneV2 entries, which can be
    /// null.
    /// </summary>
    [DataMember(Name = "zones")]
    [JsonPropertyName("zones")]
    public IList<ZoneV2> Zones { get; set; }
  }
}
