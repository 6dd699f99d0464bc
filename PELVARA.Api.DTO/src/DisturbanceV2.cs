/*
 * Versioned disturbance record with camelCase keys. It equals another record when Id and Version
 * match, and all other fields are ignored. The typed Equals from IEquatable and the object
 * override compare the same pair, and GetHashCode adds the two values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[Obsolete("This has been deprecated. Use TrafficInformation instead.")]
[DataContract]
public class DisturbanceV2 : IEquatable<DisturbanceV2>
{

    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "version")]
    [JsonPropertyName("version")]
    public int Version { get; set; }

    [DataMember(Name = "startTime")]
    [JsonPropertyName("startTime")]
    public DateTime StartTime { get; set; }

    [DataMember(Name = "stopTime")]
    [JsonPropertyName("stopTime")]
    public DateTime StopTime { get; set; }

    [DataMember(Name = "title")]
    [JsonPropertyName("title")]
    public string Title { get; set; }

    [DataMember(Name = "text")]
    [JsonPropertyName("text")]
    public string Text { get; set; }

    [DataMember(Name = "lines")]
    [JsonPropertyName("lines")]
    public IList<string> Lines { get; set; }
    /// <summary>
    /// Expects a non-null argument. It reads other.Id with no null check, so null throws
    /// NullReferenceException, while the object overload returns false for null.
    /// </summary>
    public bool Equals(DisturbanceV2 other)
    {
        if (this.Id.Equals(other.Id))
        {
            return this.Version.Equals(other.Version);
        }

        return false;
    }

    public override bool Equals(object obj)
    {
        // Requires the exact runtime type DisturbanceV2, so null or a derived instance gives false
        // before any field is read.
        if (obj == null || typeof(DisturbanceV2) != obj.GetType())
        {
            return false;
        }
        var otherDisturbance = (DisturbanceV2)obj;

        if (this.Id.Equals(otherDisturbance.Id))
        {
            return this.Version.Equals(otherDisturbance.Version);
        }

        return false;
    }

    /// <summary>
    /// For example, Id 10 and Version 3 give 10 + 3 = 13, since an int's hash code is its own
    /// value.
    /// </summary>
    public override int GetHashCode()
    {
        // Built from Id and Version, the same members Equals compares.
        return Id.GetHashCode() + Version.GetHashCode();
    }
}
