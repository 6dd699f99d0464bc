/*
 * Disturbance record with start and end times, subject, text and affected lines. Its identity for
 * equality and hashing rests only on Id and VersionIndex. Equals and GetHashCode use the same
 * pair, so instances can serve as dictionary keys or set members while those two values stay
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[Obsolete("This has been deprecated. Use Deviation instead.")]
[DataContract]
public class DisturbanceInfo
{

    /// <summary>
    /// A DataMember without a Name serializes under the property name, here "Id", which matches the
    /// JSON key.
    /// </summary>
    [DataMember]
    [JsonPropertyName("Id")]
    public int Id { get; set; }

    [DataMember]
    [JsonPropertyName("VersionIndex")]
    public int VersionIndex { get; set; }

    [DataMember(Name = "startTime")]
    [JsonPropertyName("startTime")]
    public DateTime StartTime { get; set; }

    [DataMember(Name = "endTime")]
    [JsonPropertyName("endTime")]
    public DateTime EndTime { get; set; }

    [DataMember]
    [JsonPropertyName("Subject")]
    public string Subject { get; set; }

    [DataMember]
    [JsonPropertyName("Text")]
    public string Text { get; set; }

    [DataMember]
    [JsonPropertyName("Lines")]
    public List<string> Lines { get; set; }
    public override bool Equals(object otherObject)
    {
        // Only the exact DisturbanceInfo runtime type can compare equal, so null or a derived
        // instance gives false.
        if (otherObject == null || typeof(DisturbanceInfo) != otherObject.GetType())
        {
            return false;
        }
        var otherDisturbance = (DisturbanceInfo)otherObject;

        // Subject, Text, times and Lines are ignored. For example, Id 7 with VersionIndex 2
        // against Id 7 with VersionIndex 3 gives false, and matching both gives true.
        if (this.Id.Equals(otherDisturbance.Id))
        {
            return this.VersionIndex.Equals(otherDisturbance.VersionIndex);
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Uses the same fields as Equals: Id and VersionIndex.
        return HashCode.Combine(Id, VersionIndex);
    }
}
