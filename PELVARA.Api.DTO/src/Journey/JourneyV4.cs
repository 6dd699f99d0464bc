using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Product;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// Same wire keys as JourneyV3, but ticketType here serializes a different TicketType type, so the
/// JSON shape of that member can differ.
/// </summary>
[DataContract]
public class JourneyV4
{
    /// <summary>
    /// Marked Obsolete, so any code constructing JourneyV4 directly gets a compiler warning; it
    /// still seeds RouteLinks with an empty list.
    /// </summary>
    [Obsolete] public JourneyV4() {
        RouteLinks = new List<RouteLinkV3>();
    }

    /// <summary>
    /// Unique identifier for journey
    /// </summary>
    [DataMember(Name = "journeyKey")]
    [JsonPropertyName("journeyKey")]
    public string JourneyKey        { get; set; }

    [DataMember(Name = "from")]
    [JsonPropertyName("from")]
    public StopPointV3 From                { get; set; }

    [DataMember(Name = "to")]
    [JsonPropertyName("to")]
    public StopPointV3 To                { get; set; }

    [DataMember(Name = "departureDateTime")]
    [JsonPropertyName("departureDateTime")]
    public DateTime DepartureDateTime    { get; set; }

    /// <summary>
    /// Indicates if departure is timing point
    /// </summary>
    [DataMember(Name = "departureIsTimingPoint")]
    [JsonPropertyName("departureIsTimingPoint")]
    public bool DepartureIsTimingPoint        { get; set; }

    /// <summary>
    /// Indicates if there is real time departure changes on journey
    /// </summary>
    [DataMember(Name = "hasRealTimeDepartureDeviation")]
    [JsonPropertyName("hasRealTimeDepartureDeviation")]
    public bool HasRealTimeDepartureDeviation { get; set; }

    /// <summary>
    /// Real time participastion from first departure if <see cref="HasRealTimeDepartureDeviation"/> is true
    /// </summary>
    [DataMember(Name = "realTimeDepartureDateTime")]
    [JsonPropertyName("realTimeDepartureDateTime")]
    public DateTime? RealTimeDepartureDateTime { get; set; }

    [DataMember(Name = "arrivalDateTime")]
    [JsonPropertyName("arrivalDateTime")]
    public DateTime ArrivalDateTime        { get; set; }

    /// <summary>
    /// Indicates if arrival is timing point
    /// </summary>        
    [DataMember(Name = "arrivalIsTimingPoint")]
    [JsonPropertyName("arrivalIsTimingPoint")]
    public bool ArrivalIsTimingPoint        { get; set; }

    /// <summary>
    /// Indicates if there is real time arrival changes on journey
    /// </summary>
    [DataMember(Name = "hasRealTimeArrivalDeviation")]
    [JsonPropertyName("hasRealTimeArrivalDeviation")]
    public bool HasRealTimeArrivalDeviation { get; set; }

    /// <summary>
    /// Real time departure from last arrival if <see cref="HasRealTimeArrivalDeviation"/> is true
    /// </summary>
    [DataMember(Name = "realTimeArrivalDateTime")]
    [JsonPropertyName("realTimeArrivalDateTime")]
    public DateTime? RealTimeArrivalDateTime { get; set; }

    [DataMember(Name = "travelTime")]
    [JsonPropertyName("travelTime")]
    public int TravelTime                    { get; set; }

    /// <summary>
    /// Obsolete only affects callers at compile time; routeLinks is still written and read on the
    /// wire.
    /// </summary>
    [Obsolete]
    [DataMember(Name = "routeLinks")]
    [JsonPropertyName("routeLinks")]
    public IList<RouteLinkV3> RouteLinks    { get; set; }

    [DataMember(Name = "priceZoneList")]
    [JsonPropertyName("priceZoneList")]
    public string PriceZoneList                { get; set; }

    /// <summary>
    /// TicketType comes from the product namespace, not the Ticket namespace used by JourneyV3.
    /// </summary>
    [DataMember(Name = "ticketType")]
    [JsonPropertyName("ticketType")]
    public TicketType TicketType          { get; set; }

    [DataMember(Name = "noOfChanges")]
    [JsonPropertyName("noOfChanges")]
    public int NoOfChanges                    { get; set; }

    /// <summary>
    /// Zones is not initialised by the constructor and stays null unless assigned.
    /// </summary>
    [DataMember(Name = "zones")]
    [JsonPropertyName("zones")]
    public IList<ZoneV3> Zones { get; set; }
}
