/*
 * Holds five validator counts, one each for active, not in traffic, inactive, ready and offline.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class StatusCount
    {
        /// <summary>
        /// Each count is a non-nullable int, so an unfilled count serializes as 0, and nothing here
        /// checks the counts against a total.
        /// </summary>
        [DataMember(Name = "active")]
        [JsonPropertyName("active")]
        public int Active { get; set; }

        [DataMember(Name = "notInTraffic")]
        [JsonPropertyName("notInTraffic")]
        public int NotInTraffic { get; set; }

        [DataMember(Name = "inactive")]
        [JsonPropertyName("inactive")]
        public int Inactive { get; set; }

        [DataMember(Name = "ready")]
        [JsonPropertyName("ready")]
        public int Ready { get; set; }

        [DataMember(Name = "offline")]
        [JsonPropertyName("offline")]
        public int Offline { get; set; }
    }
}
