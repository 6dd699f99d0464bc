/*
 * Query for a statistics report: a day range, a sort setting, and a limit and begin index for the
 * fare-set sales list. Every member uses the same key for DataContract and JSON.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.Customer;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class GetStatisticsRequest
    {
        /// <summary>
        /// StatisticsAggregateWrapper documents its ticket-type sales over
        /// [startDateDay;endDateDay[, so for that figure the end day is exclusive.
        /// </summary>
        [DataMember(Name = "startDateDay")]
        [JsonPropertyName("startDateDay")]
        public DateTime StartDateDay { get; set; }
        [DataMember(Name = "endDateDay")]
        [JsonPropertyName("endDateDay")]
        public DateTime EndDateDay { get; set; }
        [DataMember(Name = "fareSetSellingsSorting")]
        [JsonPropertyName("fareSetSellingsSorting")]
        public StatisticsFaresetSorting FareSetSellingsSorting { get; set; }
        /// <summary>
        /// The wire keys say fareDef while the properties say FareSet, so clients must send
        /// fareDefSellingsLimit and fareDefSellingsBeginIndex.
        /// </summary>
        [DataMember(Name = "fareDefSellingsLimit")]
        [JsonPropertyName("fareDefSellingsLimit")]
        public int FareSetSellingsLimit { get; set; }
        [DataMember(Name = "fareDefSellingsBeginIndex")]
        [JsonPropertyName("fareDefSellingsBeginIndex")]
        public int FareSetSellingsBeginIndex { get; set; }
        [DataMember(Name = "dummy")]
        [JsonPropertyName("dummy")]
        public int Dummy { get; set; }
    }
}
