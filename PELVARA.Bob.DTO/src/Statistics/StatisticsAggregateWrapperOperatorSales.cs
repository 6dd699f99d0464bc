/*
 * Per-operator sales totals, one entry per operatorName in
 * StatisticsAggregateWrapper.OperatorSales. Each entry holds a count and an integer amount for
 * Nets, Swish and travel fund.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class StatisticsAggregateWrapperOperatorSales
    {
        [DataMember(Name = "operatorName")]
        [JsonPropertyName("operatorName")]
        public string OperatorName { get; set; }

        /// <summary>
        /// Unlike StatisticsAggregateWrapperTicketTypeSales, this class carries no TotalCount or
        /// TotalAmount field.
        /// </summary>
        [DataMember(Name = "countNets")]
        [JsonPropertyName("countNets")]
        public int CountNets { get; set; }

        [DataMember(Name = "amountNets")]
        [JsonPropertyName("amountNets")]
        public int AmountNets { get; set; }

        [DataMember(Name = "countSwish")]
        [JsonPropertyName("countSwish")]
        public int CountSwish { get; set; }

        [DataMember(Name = "amountSwish")]
        [JsonPropertyName("amountSwish")]
        public int AmountSwish { get; set; }

        /// <summary>
        /// Travel fund is the third payment method alongside Nets and Swish.
        /// </summary>
        [DataMember(Name = "countTravelFund")]
        [JsonPropertyName("countTravelFund")]
        public int CountTravelFund { get; set; }

        [DataMember(Name = "amountTravelFund")]
        [JsonPropertyName("amountTravelFund")]
        public int AmountTravelFund { get; set; }
    }
}
