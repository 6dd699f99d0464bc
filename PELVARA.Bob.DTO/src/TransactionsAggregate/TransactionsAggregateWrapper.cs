using System.Collections.Generic; // For List<T>
using System.Runtime.Serialization; // For DataContract, DataMember attributes

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
    /// <summary>
    /// Wrapping class for eagregate transactions.
    /// </summary>
    [DataContract]
    public class TransactionsAggregateWrapper
    {
        /* PROPERTIES */

        /// <summary>
        /// Aggregated ticket transactions.
        /// </summary>
        [DataMember(Name = "ticketTransactions")]
        [System.Text.Json.Serialization.JsonPropertyName("ticketTransactions")]
        public List<TransactionsAggregateTicketTransaction> TicketTransactions
        {
            // Holds one page of results; TicketTransactionCount gives the total, so its value can
            // be larger than this list's length.
            get; set;
        }

        /// <summary>
        /// Aggregated ticket transaction count for all pages.
        /// </summary>
        [DataMember(Name = "ticketTransactionCount")]
        [System.Text.Json.Serialization.JsonPropertyName("ticketTransactionCount")]
        public int TicketTransactionCount
        {
            // Total across all pages; 250 matches over 20 per page gives 20 items here and a count
            // of 250.
            get; set;
        }

        /// <summary>
        /// Aggregated fund transactions.
        /// </summary>
        [DataMember(Name = "fundTransactions")]
        [System.Text.Json.Serialization.JsonPropertyName("fundTransactions")]
        public List<TransactionsAggregateFundTransaction> FundTransactions
        {
            get; set;
        }

        /// <summary>
        /// Aggregated fund transaction count for all pages.
        /// </summary>
        [DataMember(Name = "fundTransactionCount")]
        [System.Text.Json.Serialization.JsonPropertyName("fundTransactionCount")]
        public int FundTransactionCount
        {
            // Same paging rule as TicketTransactionCount, applied to FundTransactions.
            get; set;
        }

        /// <summary>
        /// Aggregated fraud transactions.
        /// </summary>
        [DataMember(Name = "fraudTransactions")]
        [System.Text.Json.Serialization.JsonPropertyName("fraudTransactions")]
        public List<TransactionsAggregateFrauds> FraudTransactions
        {
            get; set;
        }

        /// <summary>
        /// Aggregated fraud transaction count for all pages.
        /// </summary>
        [DataMember(Name = "fraudTransactionCount")]
        [System.Text.Json.Serialization.JsonPropertyName("fraudTransactionCount")]
        public int FraudTransactionCount
        {
            // Same paging rule, applied to FraudTransactions.
            get; set;
        }

        /// <summary>
        /// Aggregated Customer information.
        /// </summary>
        [DataMember(Name = "customer")]
        [System.Text.Json.Serialization.JsonPropertyName("customer")]
        public TransactionsAggregateCustomer Customer
        {
            // Null when no customer record belongs to the result.
            get; set;
        }

        /// <summary>
        /// Aggregated AvailableVoucherTicketCode.
        /// </summary>
        [DataMember(Name = "customerAvailableVoucherTicketCodes")]
        [System.Text.Json.Serialization.JsonPropertyName("customerAvailableVoucherTicketCodes")]
        public List<TransactionsAggregateCustomerAvailableVoucherTicketCode> CustomerAvailableVoucherTicketCodes
        {
            get; set;
        }
    }
}
