using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Ticket;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// Wire contract for older clients: DataMember and JsonPropertyName names must stay identical so
/// both serializers emit the same camelCase keys.
/// </summary>
[DataContract]
[Obsolete("This has been deprecated.")]
public class JourneyV3
{
    /// <summary>
    /// The constructor seeds an empty route link list, so a freshly built journey serializes
    /// routeLinks as an empty array rather than null.
    /// </summary>
    public JourneyV3() {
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

    /// <summary>
    /// Planned departure, always present; the real-time value sits separately and is only
    /// meaningful when the deviation flag is set.
    /// </summary>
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

    /// <summary>
    /// Planned arrival; compare with RealTimeArrivalDateTime only when HasRealTimeArrivalDeviation
    /// is true.
    /// </summary>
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
    /// Replacing the list after construction can leave it null, so consumers should not assume it
    /// is non-null.
    /// </summary>
    [DataMember(Name = "routeLinks")]
    [JsonPropertyName("routeLinks")]
    public IList<RouteLinkV3> RouteLinks    { get; set; }

    /// <summary>
    /// Kept as a single string rather than a list; its format is whatever the producer writes.
    /// </summary>
    [DataMember(Name = "priceZoneList")]
    [JsonPropertyName("priceZoneList")]
    public string PriceZoneList                { get; set; }

    [DataMember(Name = "ticketType")]
    [JsonPropertyName("ticketType")]
    public TicketTypeV3 TicketType          { get; set; }

    [DataMember(Name = "noOfChanges")]
    [JsonPropertyName("noOfChanges")]
    public int NoOfChanges                    { get; set; }

    /// <summary>
    /// Unlike RouteLinks, Zones is not initialised by the constructor and is null unless set.
    /// </summary>
    [DataMember(Name = "zones")]
    [JsonPropertyName("zones")]
    public IList<ZoneV3> Zones { get; set; }
}
