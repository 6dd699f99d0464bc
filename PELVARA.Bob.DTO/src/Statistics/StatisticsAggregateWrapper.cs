using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    /// <summary>
    /// Root of the aggregated statistics returned in GetStatisticsResponse.Stats.
    /// </summary>
    [DataContract]
    public class StatisticsAggregateWrapper
    {
        [DataMember(Name = "operatorSales")]
        [JsonPropertyName("operatorSales")]
        public IList<StatisticsAggregateWrapperOperatorSales> OperatorSales { get; set; }
    
        /// <summary>
        /// Totals for travel fund top-ups and credits, split by payment provider.
        /// </summary>
        [DataMember(Name = "creditingAndTravelFundTopup")]
        [JsonPropertyName("creditingAndTravelFundTopup")]
        public StatisticsAggregateWrapperCreditingAndTravelFundTopup CreditingAndTravelFundTopup { get; set; }

        /// <summary>
        /// Returns types of rides that occurred in [startDateDay;endDateDay[.
        /// The approach to deriving the results is as follows:
        /// Let 
        /// <c>ticketsPurchaseAndTheirRidesWithinRange</c> denote the ticket history and ticket purchase rows 
        /// that were valid within the provided range according to the ticket history's creation date, and
        ///
        /// Let
        /// <c>ticketSaleHistory</c> denote <c>ticket_purchase_history</c>, which only considers ticket purchases
        /// made within the provided range - i.e. where the ticket purchase's creation date is after <c>startDateDay</c>
        /// and before <c>endDateDay</c>,
        /// 
        /// Let 
        /// <c>ticketPurchase</c> denote the ticket row of a ticket purchase row in the ticket purchase history table.
        /// 
        /// The results will then include all types of rides of all types that satisfy the conditions:
        /// <code>
        /// (
        ///     the history of such a ride is in <c>ticketsPurchaseAndTheirRidesWithinRange</c>
        ///     AND
        ///     the ticket purchase history of this ride is included in <c>ticketSaleHistory</c>
        /// )
        /// OR
        /// (
        ///     the ticket is registered on the transport assistant but not yet cashed in (i.e. no journey exists yet)
        ///     AND
        ///     the ticket purchase linked to said ticket is included in <c>ticketSaleHistory</c>
        /// )
        /// </code>
        ///
        /// In summary, A journey is only considered sold within a given time range if the ticket was sold within
        /// that time range. However, if we're talking about a journey that was pre-ordered on BDS, we
        /// consider it sold when it was cashed in.
        ///
        /// After the rides were retrieved, statistics are returned that classify rides by operator name,
        /// ticket type category name, and how the journey was paid for,
        /// and summarizes the count/sum.
        /// </summary>
        [DataMember(Name = "ticketTypeSales")]
        [JsonPropertyName("ticketTypeSales")]
        public IList<StatisticsAggregateWrapperTicketTypeSales> TicketTypeSales { get; set; }

        /// <summary>
        /// Returns which days tickets were purchased, and the number of tickets purchased on each day.
        /// </summary>
        [DataMember(Name = "dailySales")]
        [JsonPropertyName("dailySales")]
        public IList<StatisticsAggregateWrapperDailySales> DailySales { get; set; }
        
        /// <summary>
        /// Set independently of the lists here, so it need not equal TicketTypeSales.Count.
        /// </summary>
        [DataMember(Name = "ticketTypeCount")]
        [JsonPropertyName("ticketTypeCount")]
        public int TicketTypeCount { get; set; }

        /// <summary>
        /// This has no DataMember or JsonPropertyName. Under DataContract serialization it is
        /// omitted. System.Text.Json writes it under the CLR name, and null means no total was set.
        /// </summary>
        public int? NonFinalizedTravelFundTicketsTotalAmount { get; set; }
    }
}
