/*
 * Sales for one product template, identified by string ids and a title and broken down into
 * per-traveller-category totals. TicketingSalesAggregate and TicketingSalesAggregateWrapper hold
 * collections of these.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class TicketTypeTransaction
    {
        [DataMember(Name = "productTemplateId")]
        [JsonPropertyName("productTemplateId")]
        public string ProductTemplateId { get; set; }

        [DataMember(Name = "productTitle")]
        [JsonPropertyName("productTitle")]
        public string ProductTitle { get; set; }

        [DataMember(Name = "productCategoryId")]
        [JsonPropertyName("productCategoryId")]
        public string ProductCategoryId { get; set; }

        /// <summary>
        /// The list starts empty, so entries can be added to a new instance at once. Its wire key
        /// tpcCatGroups differs from the property name.
        /// </summary>
        [DataMember(Name = "tpcCatGroups")]
        [JsonPropertyName("tpcCatGroups")]
        public List<TransactionsPerTravellerCategory> TransactionsPerTravellerCategory { get; set; } =
            new List<TransactionsPerTravellerCategory>();
    }
}
