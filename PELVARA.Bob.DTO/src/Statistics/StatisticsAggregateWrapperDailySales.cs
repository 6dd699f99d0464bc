/*
 * One day's ticket sales in StatisticsAggregateWrapper.DailySales: the date, how many tickets were
 * bought that day, and an integer amount.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class StatisticsAggregateWrapperDailySales
    {
        [DataMember(Name = "date")]
        [JsonPropertyName("date")]
        public DateTime Date { get; set; }

        [DataMember(Name = "countForDay")]
        [JsonPropertyName("countForDay")]
        public int CountForDay { get; set; }

        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public int Amount { get; set; }
    }
}
