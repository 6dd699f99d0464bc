/*
 * An older journey shape in which times, travel time and number of changes are all strings, and
 * prices are split into adult and youth lists. Each DataMember has no Name, so
 * DataContractSerializer uses the member name, which matches every JsonPropertyName. As a result,
 * the keys are PascalCase in both serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Ticket;

namespace PELVARA.Api.DTO.Journey;

[DataContract]
[Obsolete("This has been deprecated.")]
public class OldJourney
{
    /// <summary>
    /// Only RouteLinks starts as an empty list; AdultPrices and YouthPrices stay null until set.
    /// DataContractSerializer skips this constructor when reading.
    /// </summary>
    public OldJourney()
    {
        RouteLinks = new List<OldRouteLink>();
    }

    [DataMember]
    [JsonPropertyName("DepartureTime")]
    public string DepartureTime                { get; set; }

    [DataMember]
    [JsonPropertyName("ArrivalTime")]
    public string ArrivalTime                { get; set; }

    /// <summary>
    /// The key is spelled TravleTime, the same as the property, so changing either spelling changes
    /// the key on the wire.
    /// </summary>
    [DataMember]
    [JsonPropertyName("TravleTime")]
    public string TravleTime                { get; set; }

    [DataMember]
    [JsonPropertyName("NoOfChanges")]
    public string NoOfChanges                { get; set; }

    [DataMember]
    [JsonPropertyName("JourneyKey")]
    public string JourneyKey                { get; set; }

    [DataMember]
    [JsonPropertyName("RouteLinks")]
    public List<OldRouteLink> RouteLinks    { get; set; }

    [DataMember]
    [JsonPropertyName("From")]
    public string From                        { get; set; }

    [DataMember]
    [JsonPropertyName("To")]
    public string To                        { get; set; }

    [DataMember]
    [JsonPropertyName("AdultPrices")]
    public List<PriceInfo> AdultPrices        { get; set; }

    [DataMember]
    [JsonPropertyName("YouthPrices")]
    public List<PriceInfo> YouthPrices        { get; set; }

    [DataMember]
    [JsonPropertyName("HasRealtimeDisturbances")]
    public bool HasRealtimeDisturbances { get; set; }

    [DataMember]
    [JsonPropertyName("RecalculatedDeparture")]
    public string RecalculatedDeparture { get; set; }

    [DataMember]
    [JsonPropertyName("RecalculatedArrival")]
    public string RecalculatedArrival { get; set; }

    [DataMember]
    [JsonPropertyName("NumberOfZones")]
    public int NumberOfZones { get; set; }

    [DataMember]
    [JsonPropertyName("PriceZoneList")]
    public string PriceZoneList { get; set; }

    [DataMember]
    [JsonPropertyName("Date")]
    public string Date { get; set; }

    [DataMember]
    [JsonPropertyName("NewDate")]
    public bool NewDate { get; set; }

    /// <summary>
    /// IsRequired = false is also the DataMember default, so a missing ShowPrice key reads as false
    /// either way.
    /// </summary>
    [DataMember(IsRequired = false)]
    [JsonPropertyName("ShowPrice")]
    public bool ShowPrice { get; set; }
}
