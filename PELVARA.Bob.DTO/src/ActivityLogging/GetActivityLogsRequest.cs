/*
 * Asks for one page of activity logs, narrowed by optional customer, ticket order or fund
 * transaction ids that mirror the fields of ActivityLog.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.ActivityLogging
{
    [DataContract]
    public class GetActivityLogsRequest
    {
        /// <summary>
        /// Page and PageSize are plain ints with no validation on this type, so an omitted value
        /// arrives as 0. The same holds for negative values, which nothing here rejects.
        /// </summary>
        [DataMember(Name = "page")]
        [JsonPropertyName("page")]
        public int Page { get; set; }

        [DataMember(Name = "pageSize")]
        [JsonPropertyName("pageSize")]
        public int PageSize { get; set; }

        /// <summary>
        /// The three id filters are nullable, so any of them can be left out and arrive as null
        /// instead of 0.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int? CustomerId { get; set; }

        [Identifier]
        [DataMember(Name = "ticketOrderId")]
        [JsonPropertyName("ticketOrderId")]
        public int? TicketOrderId { get; set; }

        [Identifier]
        [DataMember(Name = "fundTransactionId")]
        [JsonPropertyName("fundTransactionId")]
        public int? FundTransactionId { get; set; }
    }
}
