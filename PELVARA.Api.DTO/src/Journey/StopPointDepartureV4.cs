/*
 * Each departure's fields carry matching DataMember and JsonPropertyName names, so DataContract
 * serializers and System.Text.Json read and write the same camelCase JSON. The class holds data
 * only and computes nothing. None of the fields are initialized, so whatever the payload leaves
 * out stays at its default.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Deviation;

namespace PELVARA.Api.DTO.Journey;

/// <summary>
/// One departure from a stop: the line and journey, the (real-time) time and the area (stop
/// position) it leaves from.
/// </summary>
[DataContract]
public class StopPointDepartureV4
{
    [DataMember(Name = "idGuid")]
    [JsonPropertyName("idGuid")]
    public string IDGuid { get; set; }

    [DataMember(Name = "line")]
    [JsonPropertyName("line")]
    public LineV4 Line { get; set; }

    [DataMember(Name = "area")]
    [JsonPropertyName("area")]
    public string Area { get; set; }

    [DataMember(Name = "departureDateTime")]
    [JsonPropertyName("departureDateTime")]
    public DateTime DepartureDateTime { get; set; }

    /// <summary>
    /// A separate flag sent by the backend; nothing here derives it by comparing DepartureDateTime
    /// with RealTimeDepartureDateTime.
    /// </summary>
    [DataMember(Name = "hasRealTimeDepartureDeviation")]
    [JsonPropertyName("hasRealTimeDepartureDeviation")]
    public bool HasRealTimeDepartureDeviation { get; set; }

    /// <summary>
    /// Nullable, so a departure without a real-time time keeps null here rather than a default
    /// date.
    /// </summary>
    [DataMember(Name = "realTimeDepartureDateTime")]
    [JsonPropertyName("realTimeDepartureDateTime")]
    public DateTime? RealTimeDepartureDateTime { get; set; }

    /// <summary>
    /// Both lists stay null, not empty, when the payload omits them.
    /// </summary>
    [DataMember(Name = "deviations")]
    [JsonPropertyName("deviations")]
    public IList<DeviationJsonV2> Deviations { get; set; }

    [DataMember(Name = "notes")]
    [JsonPropertyName("notes")]
    public IList<Note> Notes { get; set; }
}
