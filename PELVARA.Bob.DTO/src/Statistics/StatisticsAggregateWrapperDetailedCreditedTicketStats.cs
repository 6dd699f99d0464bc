/*
 * One row per credited ticket purchase, keyed by TicketPurchaseId. It describes the ticket
 * (operator, product category, zones, travellers), its total price, the credited amount, a reason
 * text and when the credit was made.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class StatisticsAggregateWrapperDetailedCreditedTicketStats
    {
        /// <summary>
        /// TicketPurchaseId is the only member here marked with the Identifier attribute.
        /// </summary>
        [Identifier]
        [DataMember(Name = "ticketPurchaseId")]
        [JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId { get; set; }

        [DataMember(Name = "operatorName")]
        [JsonPropertyName("operatorName")]
        public string OperatorName { get; set; }

        [DataMember(Name = "productCategoryName")]
        [JsonPropertyName("productCategoryName")]
        public string ProductCategoryName { get; set; }

        /// <summary>
        /// Zones and Travellers are each a single string, not a collection.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public string Zones { get; set; }

        /// <summary>
        /// Which payment method was used for the credited ticket.
        /// </summary>
        [DataMember(Name = "paymethod")]
        [JsonPropertyName("paymethod")]
        public int Paymethod { get; set; }

        [DataMember(Name = "travellers")]
        [JsonPropertyName("travellers")]
        public string Travellers { get; set; }

        [DataMember(Name = "totalPrice")]
        [JsonPropertyName("totalPrice")]
        public int TotalPrice { get; set; }

        /// <summary>
        /// TotalPrice and CreditedAmount are separate ints, and nothing in this class ties one to
        /// the other or checks that the credit stays within the price.
        /// </summary>
        [DataMember(Name = "creditedAmount")]
        [JsonPropertyName("creditedAmount")]
        public int CreditedAmount { get; set; }

        [DataMember(Name = "reason")]
        [JsonPropertyName("reason")]
        public string Reason { get; set; }

        [DataMember(Name = "creditedTime")]
        [JsonPropertyName("creditedTime")]
        public DateTime CreditedTime { get; set; }
    }
}
