/*
 * Defines a flat record of one journey leg that holds stop names, the line number and every time
 * as plain strings, plus footnotes. Each property is marked for both DataContract serialization
 * and System.Text.Json. Because the DataMember attributes give no Name, both serializers use the
 * same PascalCase names shown in JsonPropertyName. The class is marked Obsolete, so any code that
 * still references it compiles with a warning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class OldRouteLink
    {
        [DataMember]
        [JsonPropertyName("RouteLinkKey")]
        public string RouteLinkKey { get; set; }
        
        [DataMember]
        [JsonPropertyName("TrafficType")]
        public string TrafficType { get; set; }
        
        [DataMember]
        [JsonPropertyName("LineNo")]
        public string LineNo { get; set; }
        
        [DataMember]
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        
        [DataMember]
        [JsonPropertyName("To")]
        public string To { get; set; }
        
        [DataMember]
        [JsonPropertyName("From")]
        public string From { get; set; }
        
        [DataMember]
        [JsonPropertyName("StopId")]
        public string StopId { get; set; }
        
        [DataMember]
        [JsonPropertyName("StopPoint")]
        public string StopPoint { get; set; }
        
        /// <summary>
        /// Typed as object rather than string, so System.Text.Json reads whatever JSON value
        /// arrives here into a JsonElement, and callers must check its kind before using it.
        /// </summary>
        [DataMember]
        [JsonPropertyName("ToStopPoint")]
        public object ToStopPoint { get; set; }
        
        /// <summary>
        /// Times are kept as unparsed strings and no format is enforced, so a malformed value
        /// passes through deserialization untouched.
        /// </summary>
        [DataMember]
        [JsonPropertyName("DepartureTime")]
        public string DepartureTime { get; set; }
        
        [DataMember]
        [JsonPropertyName("Towards")]
        public string Towards { get; set; }
        
        [DataMember]
        [JsonPropertyName("ArrivalTime")]
        public string ArrivalTime { get; set; }
        
        [DataMember]
        [JsonPropertyName("RealTimeDepartureTime")]
        public string RealTimeDepartureTime { get; set; }
        
        [DataMember]
        [JsonPropertyName("RealTimeArrivalTime")]
        public string RealTimeArrivalTime { get; set; }
        
        [DataMember]
        [JsonPropertyName("HasRealtimeDeviation")]
        public bool HasRealtimeDeviation { get; set; }
        
        [DataMember]
        [JsonPropertyName("IsCallTrip")]
        public bool IsCallTrip { get; set; }
        
        /// <summary>
        /// Not initialized anywhere, so this stays null when the payload omits it.
        /// </summary>
        [DataMember]
        [JsonPropertyName("FootNotes")]
        public List<FootNote> FootNotes { get; set; }
    }
}
