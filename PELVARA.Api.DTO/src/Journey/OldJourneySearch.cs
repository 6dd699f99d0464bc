/*
 * An older journey search request. It holds the origin and destination as an id, a name, a point
 * type and coordinates, plus the search time, direction, paging and flags. As in OldJourney, the
 * unnamed DataMember attributes and the JsonPropertyName values give the same PascalCase keys in
 * both serializers.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey;

[DataContract]
[Obsolete("This has been deprecated.")]
public class OldJourneySearch
{
    /// <summary>
    /// FromId and ToId start as empty strings, so a fresh instance sends an empty string rather
    /// than null for them, while From, To, Date, Time and NoOfPagesBefore stay null.
    /// DataContractSerializer does not call this constructor when reading, so there those ids can
    /// still come out null.
    /// </summary>
    public OldJourneySearch()
    {
        FromId                     = string.Empty;
        ToId                     = string.Empty;
    }

    [DataMember]
    [JsonPropertyName("FromId")]
    public string FromId                        { get; set; }

    [DataMember]
    [JsonPropertyName("From")]
    public string From                            { get; set; }

    [DataMember]
    [JsonPropertyName("FromPointType")]
    public StopPointType FromPointType            { get; set; }

    /// <summary>
    /// The coordinates are doubles that default to 0, so an unset location serializes as 0, 0
    /// rather than being left out.
    /// </summary>
    [DataMember]
    [JsonPropertyName("FromLocationLat")]
    public double FromLocationLat                { get; set; }

    [DataMember]
    [JsonPropertyName("FromLocationLong")]
    public double FromLocationLong                { get; set; }

    [DataMember]
    [JsonPropertyName("ToId")]
    public string ToId                            { get; set; }

    [DataMember]
    [JsonPropertyName("To")]
    public string To                            { get; set; }

    [DataMember]
    [JsonPropertyName("ToPointType")]
    public StopPointType ToPointType            { get; set; }

    [DataMember]
    [JsonPropertyName("ToLocationLat")]
    public double ToLocationLat                { get; set; }

    [DataMember]
    [JsonPropertyName("ToLocationLong")]
    public double ToLocationLong                { get; set; }

    /// <summary>
    /// The search time is held both as a DateTime and as separate Date and Time strings, and
    /// nothing here keeps them in step.
    /// </summary>
    [DataMember]
    [JsonPropertyName("JourneyDateTime")]
    public DateTime JourneyDateTime            { get; set; }

    [DataMember]
    [JsonPropertyName("Date")]
    public string Date                        { get; set; }

    [DataMember]
    [JsonPropertyName("Time")]
    public string Time                        { get; set; }

    [DataMember]
    [JsonPropertyName("CurrentSearchStep")]
    public int CurrentSearchStep            { get; set; }

    [DataMember]
    [JsonPropertyName("Direction")]
    public Direction Direction                    { get; set; }

    [DataMember]
    [JsonPropertyName("SourceIsUserLocation")]
    public bool SourceIsUserLocation            { get; set; }

    [DataMember]
    [JsonPropertyName("DestinationIsUserLocation")]
    public bool DestinationIsUserLocation        { get; set; }

    [DataMember]
    [JsonPropertyName("NoOfPagesBefore")]
    public string NoOfPagesBefore                { get; set; }

    [DataMember]
    [JsonPropertyName("OnlyFutureDepartures")]
    public bool OnlyFutureDepartures            { get; set; }
}
