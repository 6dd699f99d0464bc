/*
 * Totals for one traveller category within a TicketTypeTransaction: a count, the fare amount and
 * its VAT, and the refunded amount and its VAT.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class TransactionsPerTravellerCategory
    {
        [DataMember(Name = "travellerCategory")]
        [JsonPropertyName("travellerCategory")]
        public string TravellerCategory { get; set; }

        [DataMember(Name = "friendlyName")]
        [JsonPropertyName("friendlyName")]
        public string FriendlyName { get; set; }
        
        /// <summary>
        /// TotalCount is a long and the money totals are doubles, unlike the int figures in the
        /// StatisticsAggregateWrapper classes. These totals can therefore carry fractions but are
        /// subject to binary floating-point rounding.
        /// </summary>
        [DataMember(Name = "totalCount")]
        [JsonPropertyName("totalCount")]
        public long TotalCount { get; set; }

        [DataMember(Name = "totalFarAmt")]
        [JsonPropertyName("totalFarAmt")]
        public double TotalFarAmt { get; set; }

        [DataMember(Name = "totalFarVat")]
        [JsonPropertyName("totalFarVat")]
        public double TotalFarVat { get; set; }

        [DataMember(Name = "totalAmtRefunded")]
        [JsonPropertyName("totalAmtRefunded")]
        public double TotalAmtRefunded { get; set; }

        [DataMember(Name = "totalVatRefunded")]
        [JsonPropertyName("totalVatRefunded")]
        public double TotalVatRefunded { get; set; }
    }
}
