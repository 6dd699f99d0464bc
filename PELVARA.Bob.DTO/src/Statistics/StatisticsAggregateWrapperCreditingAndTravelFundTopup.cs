/*
 * Flat set of integer totals for travel-fund top-ups, travel-fund credits, credited ticket
 * purchases and Leeroy migrations. Most come as count and amount pairs split between Nets and
 * Swish. It fills the creditingAndTravelFundTopup part of StatisticsAggregateWrapper, and every
 * value is a plain int that defaults to 0.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class StatisticsAggregateWrapperCreditingAndTravelFundTopup
    {
        /// <summary>
        /// Top-ups come as a count and an amount per provider. The amount is an int, so it holds
        /// whole units only and cannot carry fractions.
        /// </summary>
        [DataMember(Name = "travelFundTopUpCountNets")]
        [JsonPropertyName("travelFundTopUpCountNets")]
        public int TravelFundTopUpCountNets { get; set; }

        [DataMember(Name = "travelFundTopUpCountSwish")]
        [JsonPropertyName("travelFundTopUpCountSwish")]
        public int TravelFundTopUpCountSwish { get; set; }

        [DataMember(Name = "travelFundTopUpAmountNets")]
        [JsonPropertyName("travelFundTopUpAmountNets")]
        public int TravelFundTopUpAmountNets { get; set; }

        [DataMember(Name = "travelFundTopUpAmountSwish")]
        [JsonPropertyName("travelFundTopUpAmountSwish")]
        public int TravelFundTopUpAmountSwish { get; set; }

        /// <summary>
        /// Credits use Sum instead of Amount in their names for the same kind of total, and the
        /// wire keys must keep these exact spellings.
        /// </summary>
        [DataMember(Name = "travelFundCreditsCountSwish")]
        [JsonPropertyName("travelFundCreditsCountSwish")]
        public int TravelFundCreditsCountSwish { get; set; }

        [DataMember(Name = "travelFundCreditsSumSwish")]
        [JsonPropertyName("travelFundCreditsSumSwish")]
        public int TravelFundCreditsSumSwish { get; set; }

        [DataMember(Name = "travelFundCreditsCountNets")]
        [JsonPropertyName("travelFundCreditsCountNets")]
        public int TravelFundCreditsCountNets { get; set; }

        [DataMember(Name = "travelFundCreditsSumNets")]
        [JsonPropertyName("travelFundCreditsSumNets")]
        public int TravelFundCreditsSumNets { get; set; }

        /// <summary>
        /// Credited ticket purchases report only amounts, with no counts, split into Swish, Nets
        /// and travel fund.
        /// </summary>
        [DataMember(Name = "ticketPurchaseSwishCreditAmount")]
        [JsonPropertyName("ticketPurchaseSwishCreditAmount")]
        public int TicketPurchaseSwishCreditAmount { get; set; }

        [DataMember(Name = "ticketPurchaseNetsCreditAmount")]
        [JsonPropertyName("ticketPurchaseNetsCreditAmount")]
        public int TicketPurchaseNetsCreditAmount { get; set; }

        [DataMember(Name = "ticketPurchaseTravelFundCreditAmount")]
        [JsonPropertyName("ticketPurchaseTravelFundCreditAmount")]
        public int TicketPurchaseTravelFundCreditAmount { get; set; }
        
        /// <summary>
        /// Leeroy migration figures are a single count and amount, not split by payment provider.
        /// </summary>
        [DataMember(Name = "migratedFromLeeroyCount")]
        [JsonPropertyName("migratedFromLeeroyCount")]
        public int MigratedFromLeeroyCount { get; set; }

        [DataMember(Name = "migratedFromLeeroyAmount")]
        [JsonPropertyName("migratedFromLeeroyAmount")]
        public int MigratedFromLeeroyAmount { get; set; }
    }
}
