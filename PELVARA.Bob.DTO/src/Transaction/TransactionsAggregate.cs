using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.ProductDefinitions;
using PELVARA.Bob.DTO.Reference;
using PELVARA.Bob.DTO.TravelFund;

namespace PELVARA.Bob.DTO.Transaction
{
    /// <summary>
    /// Paged ticket transaction query. BeginIndex is the offset of the first row and Limit is the
    /// page size. Both are ints and default to 0 when left out.
    /// </summary>
    [DataContract]
    public class GetTicketTransactionsRequest
    {
        /// <summary>
        /// Gets or sets the filter by value.
        /// </summary>
        [DataMember(Name = "filter")]
        [JsonPropertyName("filter")]
        public GetTicketTransactionsFilter Filter { get; set; }

        /// <summary>
        /// Gets the limit value.
        /// </summary>
        [DataMember(Name = "limit")]
        [JsonPropertyName("limit")]
        public int Limit { get; set; }

        /// <summary>
        /// Gets or sets the beginIndex value.
        /// </summary>
        [DataMember(Name = "beginIndex")]
        [JsonPropertyName("beginIndex")]
        public int BeginIndex { get; set; }
    }

    /// <summary>
    /// FromTime and ToTime are DateTimeOffset values and default to MinValue when left out. Null or
    /// empty lists of paymethods or order statuses are passed through as they are.
    /// </summary>
    [DataContract]
    public class GetTicketTransactionsFilter
    {
        /// <summary>
        /// Gets or sets the customer user identifier.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }

        /// <summary>
        /// Gets or sets the begin of the time interval.
        /// </summary>
        [DataMember(Name = "fromTime")]
        [JsonPropertyName("fromTime")]
        public DateTimeOffset FromTime { get; set; }

        /// <summary>
        /// Gets or sets the end of the time interval.
        /// </summary>
        [DataMember(Name = "toTime")]
        [JsonPropertyName("toTime")]
        public DateTimeOffset ToTime { get; set; }

        /// <summary>
        /// Gets or sets the paymethod.
        /// </summary>
        [DataMember(Name = "paymethods")]
        [JsonPropertyName("paymethods")]
        public List<Paymethod> Paymethods { get; set; }

        /// <summary>
        /// Gets or sets the payment intent status.
        /// </summary>
        [DataMember(Name = "orderStatuses")]
        [JsonPropertyName("orderStatuses")]
        public List<Bella.OrderStatus> OrderStatuses { get; set; }
    }

    /// <summary>
    /// Count is a separate field from the list, so it can be a total that is larger than the page
    /// returned. This class has no DataContract attribute, so its DataMember names only matter to
    /// System.Text.Json through JsonPropertyName.
    /// </summary>
    public class GetTicketTransactionsSlimResponse
    {
        /// <summary>
        /// Gets the array of ticket transactions.
        /// </summary>
        [DataMember(Name = "ticketTransactions")]
        [JsonPropertyName("ticketTransactions")]
        public List<Ticket.TicketTransactionSlim> TicketTransactions { get; set; }

        /// <summary>
        /// Gets the count.
        /// </summary>
        [DataMember(Name = "count")]
        [JsonPropertyName("count")]
        public int Count { get; set; }
    }

    /// <summary>
    /// Wraps a single slim ticket transaction. Like the list response, it has no DataContract
    /// attribute.
    /// </summary>
    public class GetTicketTransactionSlimResponse
    {
        /// <summary>
        /// Gets the ticket transaction.
        /// </summary>
        [DataMember(Name = "ticketTransaction")]
        [JsonPropertyName("ticketTransaction")]
        public Ticket.TicketTransactionSlim TicketTransaction { get; set; }
    }

    /// <summary>
    /// Asks for the number of active tickets for one customer id.
    /// </summary>
    [DataContract]
    public class GetCustomerActiveTicketCountRequest
    {
        /// <summary>
        /// Gets or sets the customer Id.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int CustomerId { get; set; }
    }

    /// <summary>
    /// Count is the number of active tickets found.
    /// </summary>
    [DataContract]
    public class GetCustomerActiveTicketCountResponse
    {
        /// <summary>
        /// Gets the count.
        /// </summary>
        [DataMember(Name = "count")]
        [JsonPropertyName("count")]
        public int Count { get; set; }
    }

    /// <summary>
    /// Each transaction kind has its own sorting: tickets, voucher tickets, fund transactions and
    /// fraud transactions. Limit and BeginIndex page the combined query.
    /// </summary>
    [DataContract]
    public class GetTransactionsRequest
    {
        /// <summary>
        /// Gets or sets the filter by value.
        /// </summary>
        [DataMember(Name = "filter")]
        [JsonPropertyName("filter")]
        public GetTransactionsFilter Filter { get; set; }

        /// <summary>
        /// Gets or sets the ticket value.
        /// </summary>
        [DataMember(Name = "ticketSorting")]
        [JsonPropertyName("ticketSorting")]
        public GenericSorting TicketSorting { get; set; }

        /// <summary>
        /// Gets or sets the voucher value.
        /// </summary>
        [DataMember(Name = "voucherTicketSorting")]
        [JsonPropertyName("voucherTicketSorting")]
        public GenericSorting VoucherTicketSorting { get; set; }

        /// <summary>
        /// Gets or sets the FundTransaction value.
        /// </summary>
        [DataMember(Name = "fundTransactionSorting")]
        [JsonPropertyName("fundTransactionSorting")]
        public GenericSorting FundTransactionSorting { get; set; }

        /// <summary>
        /// Gets or sets the FraudTransaction value.
        /// </summary>
        [DataMember(Name = "fraudTransactionSorting")]
        [JsonPropertyName("fraudTransactionSorting")]
        public GenericSorting FraudTransactionSorting { get; set; }

        /// <summary>
        /// Gets the limit value.
        /// </summary>
        [DataMember(Name = "limit")]
        [JsonPropertyName("limit")]
        public int Limit { get; set; }

        /// <summary>
        /// Gets or sets the beginIndex value.
        /// </summary>
        [DataMember(Name = "beginIndex")]
        [JsonPropertyName("beginIndex")]
        public int BeginIndex { get; set; }
    }

    /// <summary>
    /// Two JSON keys differ from the property names. PaymethodCategory is sent as
    /// "paymentCategory", and FundTransactionStatus is sent as "transactionStatus". Keep those keys
    /// as they are when renaming.
    /// </summary>
    [DataContract]
    public class GetTransactionsFilter
    {
        /// <summary>
        /// Gets or sets the customer user identifier.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }

        /// <summary>
        /// Gets or sets the begin of the time interval.
        /// </summary>
        [DataMember(Name = "fromTime")]
        [JsonPropertyName("fromTime")]
        public DateTimeOffset FromTime { get; set; }

        /// <summary>
        /// Gets or sets the end of the time interval.
        /// </summary>
        [DataMember(Name = "toTime")]
        [JsonPropertyName("toTime")]
        public DateTimeOffset ToTime { get; set; }

        /// <summary>
        /// Gets or sets the payment method category.
        /// </summary>
        [DataMember(Name = "paymentCategory")]
        [JsonPropertyName("paymentCategory")]
        public List<PaymethodCategory> PaymethodCategory { get; set; }

        /// <summary>
        /// Gets or sets the order status.
        /// </summary>
        [DataMember(Name = "orderStatus")]
        [JsonPropertyName("orderStatus")]
        public List<Bella.OrderStatus> OrderStatus { get; set; }

        /// <summary>
        /// Gets or sets the fund transaction type.
        /// </summary>
        [DataMember(Name = "fundTransactionType")]
        [JsonPropertyName("fundTransactionType")]
        public List<FundTransactionType> FundTransactionType { get; set; }
        /// <summary>
        /// Gets or sets the fund transaction status.
        /// </summary>
        [DataMember(Name = "transactionStatus")]
        [JsonPropertyName("transactionStatus")]
        public List<FundTransactionStatus> FundTransactionStatus { get; set; }
    }

    /// <summary>
    /// The aggregate type comes from the TransactionsAggregate namespace, so it needs a full type
    /// name here because the namespace and the class share a name.
    /// </summary>
    [DataContract]
    public class GetTransactionsResponse
    {
        /// <summary>
        /// Gets or sets the transactions aggregate.
        /// </summary>
        [DataMember(Name = "transactionsAggregate")]
        [JsonPropertyName("transactionsAggregate")]
        public TransactionsAggregate.TransactionsAggregateWrapper TransactionsAggregate { get; set; }
    }

    /// <summary>
    /// Converts fund statuses into the shared transaction status.
    /// </summary>
    public static class TransactionStatusHelpers
    {
        public static TransactionStatus FromFundTransactionStatus(FundTransactionStatus fundStatus)
        {
            // Any fund status without a case here, including ones added later, falls through to
            // Unknown.
            switch (fundStatus)
            {
                case FundTransactionStatus.Approved:
                    return TransactionStatus.Approved;
                case FundTransactionStatus.AuthorizationFailed:
                    return TransactionStatus.AuthorizationFailed;
                case FundTransactionStatus.CaptureFailed:
                    return TransactionStatus.CaptureFailed;
                case FundTransactionStatus.Completed:
                    return TransactionStatus.Completed;
                case FundTransactionStatus.Denied:
                    return TransactionStatus.Denied;
                case FundTransactionStatus.Failed:
                    return TransactionStatus.Failed;
                case FundTransactionStatus.InsufficientFunds:
                    return TransactionStatus.InsufficientFunds;
                case FundTransactionStatus.Issued:
                    return TransactionStatus.Issued;
                // NotStarted maps to Ticketed, not to a status of the same name.
                case FundTransactionStatus.NotStarted:
                    return TransactionStatus.Ticketed;
                default:
                    return TransactionStatus.Unknown;
            }
        }
    }

    /// <summary>
    /// Customer contact details shown on a transaction. CreatedDate is a DateTime with no offset.
    /// </summary>
    [DataContract]
    public class TransactionCustomer
    {
        /// <summary>
        /// PhoneNumber is a plain string and its format is not checked here.
        /// </summary>
        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        [DataMember(Name = "createdDate")]
        [JsonPropertyName("createdDate")]
        public DateTime CreatedDate { get; set; }
    }
}
