/*
 * Traffic information record with a type, flags for city buses, regional buses and trains, a
 * validity period, a modification time, texts and affected lines. Equality and hashing use only Id
 * and Version, so two records with the same pair are equal even when Modified, Title or any other
 * field differs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[Obsolete("This has been deprecated. Use Deviation instead.")]
[DataContract]
public class TrafficInformation : IEquatable<TrafficInformation>
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "version")]
    [JsonPropertyName("version")]
    public int Version { get; set; }

    [DataMember(Name = "type")]
    [JsonPropertyName("type")]
    public TrafficInformationType Type { get; set; }

    /// <summary>
    /// The three mode flags are independent bools, so one record may apply to any combination of
    /// city buses, regional buses and trains.
    /// </summary>
    [DataMember(Name = "isCityBuses")]
    [JsonPropertyName("isCityBuses")]
    public bool IsCityBuses { get; set; }

    [DataMember(Name = "isRegionalBuses")]
    [JsonPropertyName("isRegionalBuses")]
    public bool IsRegionalBuses { get; set; }

    [DataMember(Name = "isTrains")]
    [JsonPropertyName("isTrains")]
    public bool IsTrains { get; set; }

    [DataMember(Name = "startTime")]
    [JsonPropertyName("startTime")]
    public DateTime StartTime { get; set; }

    [DataMember(Name = "stopTime")]
    [JsonPropertyName("stopTime")]
    public DateTime StopTime { get; set; }

    [DataMember(Name = "modified")]
    [JsonPropertyName("modified")]
    public DateTime Modified { get; set; }

    [DataMember(Name = "title")]
    [JsonPropertyName("title")]
    public string Title { get; set; }

    [DataMember(Name = "text")]
    [JsonPropertyName("text")]
    public string Text { get; set; }

    [DataMember(Name = "details")]
    [JsonPropertyName("details")]
    public string Details { get; set; }

    [DataMember(Name = "lines")]
    [JsonPropertyName("lines")]
    public IList<string> Lines { get; set; }
    /// <summary>
    /// other must not be null, since other.Id is read without a check and null throws
    /// NullReferenceException, whereas the object overload returns false for null.
    /// </summary>
    public bool Equals(TrafficInformation other)
    {
        if (this.Id.Equals(other.Id))
        {
            return this.Version.Equals(other.Version);
        }

        return false;
    }

    public override bool Equals(object obj)
    {
        // Only an exact TrafficInformation runtime type can be equal, so null and derived
        // instances give false.
        if (obj == null || typeof(TrafficInformation) != obj.GetType())
        {
            return false;
        }
        var otherTrafficInformation = (TrafficInformation)obj;

        // For example, Id 12 with Version 1 against Id 12 with Version 2 gives false even though
        // Id matches.
        if (this.Id.Equals(otherTrafficInformation.Id))
        {
            return this.Version.Equals(otherTrafficInformation.Version);
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Uses Id and Version, the same fields that Equals compares.
        return HashCode.Combine(Id, Version);
    }
}
