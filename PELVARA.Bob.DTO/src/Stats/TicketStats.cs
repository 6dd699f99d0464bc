/*
 * Carries ticket counts and rates as a plain data object with no logic. Each property is bound to
 * the same camel-case name for both DataContractSerializer and System.Text.Json, so changing one
 * attribute string without the other makes the two serializers disagree on the wire name.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Stats
{
    [DataContract]
    public class TicketStats
    {
        [DataMember(Name = "successfulToday")]
        [JsonPropertyName("successfulToday")]
        public int SuccessfulToday { get; set; }

        [DataMember(Name = "successfulLastHour")]
        [JsonPropertyName("successfulLastHour")]
        public int SuccessfulLastHour { get; set; }

        [DataMember(Name = "failedToday")]
        [JsonPropertyName("failedToday")]
        public int FailedToday { get; set; }

        [DataMember(Name = "failedLastHour")]
        [JsonPropertyName("failedLastHour")]
        public int FailedLastHour { get; set; }

        /// <summary>
        /// Non-nullable, so a value that is never set reaches clients as DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember(Name = "timeOfLastSuccessful")]
        [JsonPropertyName("timeOfLastSuccessful")]
        public DateTime TimeOfLastSuccessful { get; set; }

        /// <summary>
        /// The four averages are float while the counts are int, so only the averages can carry
        /// fractions.
        /// </summary>
        [DataMember(Name = "averageSuccessfulRatePerDay")]
        [JsonPropertyName("averageSuccessfulRatePerDay")]
        public float AverageSuccessfulRatePerDay { get; set; }

        [DataMember(Name = "averageSuccessfulRatePerHour")]
        [JsonPropertyName("averageSuccessfulRatePerHour")]
        public float AverageSuccessfulRatePerHour { get; set; }

        [DataMember(Name = "averageFailedRatePerDay")]
        [JsonPropertyName("averageFailedRatePerDay")]
        public float AverageFailedRatePerDay { get; set; }

        [DataMember(Name = "averageFailedRatePerHour")]
        [JsonPropertyName("averageFailedRatePerHour")]
        public float AverageFailedRatePerHour { get; set; }
    }
}
