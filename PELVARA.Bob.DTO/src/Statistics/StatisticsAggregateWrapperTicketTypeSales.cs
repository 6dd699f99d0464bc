/*
 * One group of ticket sales keyed by operator, zones, traveller category and product category. It
 * holds a total count and amount plus count and amount pairs for Nets, Swish and travel fund.
 * These are the ticketTypeSales rows whose selection rule StatisticsAggregateWrapper documents.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class StatisticsAggregateWrapperTicketTypeSales
    {
        /// <summary>
        /// The four group keys are plain strings with no default, so any of them is null when not
        /// supplied.
        /// </summary>
        [DataMember(Name = "operatorName")]
        [JsonPropertyName("operatorName")]
        public string OperatorName { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public string Zones { get; set; }

        [DataMember(Name = "travellerCategoryName")]
        [JsonPropertyName("travellerCategoryName")]
        public string TravellerCategoryName { get; set; }
        
        [DataMember(Name = "productCategoryName")]
        [JsonPropertyName("productCategoryName")]
        public string ProductCategoryName { get; set; }

        /// <summary>
        /// TotalCount and TotalAmount are stored as their own fields beside the per-method pairs,
        /// and this class neither computes them nor checks them against those pairs.
        /// </summary>
        [DataMember(Name = "totalCount")]
        [JsonPropertyName("totalCount")]
        public int TotalCount { get; set; }

        [DataMember(Name = "totalAmount")]
        [JsonPropertyName("totalAmount")]
        public int TotalAmount { get; set; }

        /// <summary>
        /// All amounts are ints, so they hold whole units only.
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

        [DataMember(Name = "countTravelFund")]
        [JsonPropertyName("countTravelFund")]
        public int CountTravelFund { get; set; }

        [DataMember(Name = "amountTravelFund")]
        [JsonPropertyName("amountTravelFund")]
        public int AmountTravelFund { get; set; }
    }
}
