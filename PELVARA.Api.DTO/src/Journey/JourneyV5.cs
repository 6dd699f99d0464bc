/*
 * Carries one journey result for serialization, with its end stop points, scheduled and real-time
 * times, route links, zones, messages and buyable product categories. Every member has both a
 * DataMember and a JsonPropertyName attribute with the same name, so DataContractSerializer and
 * System.Text.Json write identical keys. Renaming a key in one attribute but not the other makes
 * the two outputs differ. The class holds no logic: callers fill the properties, and nothing here
 * checks that they agree with each other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.Api.DTO.Journey;

[DataContract]
public class JourneyV5
{
    /// <summary>
    /// Only RouteLinks gets a default, an empty list, so a new instance serializes it as an empty
    /// array while the other collections stay null until set. DataContractSerializer does not run
    /// this constructor when reading, so with that serializer a missing routeLinks key leaves the
    /// property null.
    /// </summary>
    public JourneyV5() {
        RouteLinks = new List<RouteLinkV4>();
    }

    /// <summary>
    /// Unique identifier for journey
    /// </summary>
    [DataMember(Name = "journeyKey")]
    [JsonPropertyName("journeyKey")]
    public string JourneyKey { get; set; }

    [DataMember(Name = "from")]
    [JsonPropertyName("from")]
    public StopPointV3 From { get; set; }

    /// <summary>
    /// This is a separate key from From, and nothing here copies one into the other, so each must
    /// be set on its own; the same holds for ToUsedInSearch and To.
    /// </summary>
    [DataMember(Name = "fromUsedInSearch")]
    [JsonPropertyName("fromUsedInSearch")]
    public StopPointV3 FromUsedInSearch { get; set; }

    [DataMember(Name = "to")]
    [JsonPropertyName("to")]
    public StopPointV3 To { get; set; }

    [DataMember(Name = "toUsedInSearch")]
    [JsonPropertyName("toUsedInSearch")]
    public StopPointV3 ToUsedInSearch { get; set; }

    /// <summary>
    /// The type is non-nullable, so an unset value serializes as DateTime.MinValue rather than
    /// being left out; ArrivalDateTime behaves the same way.
    /// </summary>
    [DataMember(Name = "departureDateTime")]
    [JsonPropertyName("departureDateTime")]
    public DateTime DepartureDateTime { get; set; }

    /// <summary>
    /// Indicates if departure is timing point
    /// </summary>
    [DataMember(Name = "departureIsTimingPoint")]
    [JsonPropertyName("departureIsTimingPoint")]
    public bool DepartureIsTimingPoint { get; set; }

    /// <summary>
    /// Indicates if there is real time departure changes on journey
    /// </summary>
    [DataMember(Name = "hasRealTimeDepartureDeviation")]
    [JsonPropertyName("hasRealTimeDepartureDeviation")]
    public bool HasRealTimeDepartureDeviation { get; set; }

    /// <summary>
    /// Real time participation from first departure if <see cref="HasRealTimeDepartureDeviation"/> is true
    /// </summary>
    [DataMember(Name = "realTimeDepartureDateTime")]
    [JsonPropertyName("realTimeDepartureDateTime")]
    public DateTime? RealTimeDepartureDateTime { get; set; }

    [DataMember(Name = "arrivalDateTime")]
    [JsonPropertyName("arrivalDateTime")]
    public DateTime ArrivalDateTime { get; set; }

    /// <summary>
    /// Indicates if arrival is timing point
    /// </summary>        
    [DataMember(Name = "arrivalIsTimingPoint")]
    [JsonPropertyName("arrivalIsTimingPoint")]
    public bool ArrivalIsTimingPoint { get; set; }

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
    public int TravelTime { get; set; }

    [DataMember(Name = "routeLinks")]
    [JsonPropertyName("routeLinks")]
    public IList<RouteLinkV4> RouteLinks { get; set; }

    [ExternalIdentifier]
    [DataMember(Name = "priceZoneList")]
    [JsonPropertyName("priceZoneList")]
    public string PriceZoneList { get; set; }

    [DataMember(Name = "noOfChanges")]
    [JsonPropertyName("noOfChanges")]
    public int NoOfChanges { get; set; }

    [DataMember(Name = "journeyInformationMessages")]
    [JsonPropertyName("journeyInformationMessages")]
    public IEnumerable<JourneyInformationMessage> JourneyInformationMessages { get; set; }

    /// <summary>
    /// The C# name Zones differs from the key zonePresentations, and BuyableProductCategories below
    /// is written as productCategories. Clients see only the keys, so renaming the properties is
    /// harmless but changing the attribute names is not.
    /// </summary>
    [DataMember(Name = "zonePresentations")]
    [JsonPropertyName("zonePresentations")]
    public IList<ZonePresentationV2> Zones { get; set; }

    [DataMember(Name = "productCategories")]
    [JsonPropertyName("productCategories")]
    public IList<BuyableProductCategory> BuyableProductCategories { get; set; }
}
