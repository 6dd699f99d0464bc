using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
    /// <summary>
    /// GetTransactionsTicketsResponse
    /// </summary>
    [DataContract]
    public class GetTransactionsTicketsResponse
    {
        /// <summary>
        /// Gets or sets the ticketTransaction.
        /// </summary>
        [DataMember(Name = "ticketTransactions")]
        [JsonPropertyName("ticketTransactions")]
        public List<TransactionsAggregateTicketTransaction> TicketTransactions { get; set; }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        [DataMember(Name = "count")]
        [JsonPropertyName("count")]
        public int Count { get; set; }
    }
    /// <summary>
    /// GetTransactionsFraudResponse
    /// </summary>
    public class GetTransactionsFraudResponse
    {
        /// <summary>
        /// Gets or sets the fraudTransactions.
        /// </summary>
        public List<TransactionsAggregateFrauds> FraudTransactions { get; set; }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        public int Count { get; set; }
    }

    /// <summary>
    /// GetTransactionsFundsResponse
    /// </summary>
    [DataContract]
    public class GetTransactionsFundsResponse
    {
        /// <summary>
        /// The list holds only the page of fund transactions; Count is a separate figure and may be
        /// a total over all pages.
        /// </summary>
        [DataMember(Name = "fundTransactions")]
        [JsonPropertyName("fundTransactions")]
        public List<TransactionsAggregateFundTransaction> FundTransactions { get; set; }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        [DataMember(Name = "count")]
        [JsonPropertyName("count")]
        public int Count { get; set; }
    }
}
