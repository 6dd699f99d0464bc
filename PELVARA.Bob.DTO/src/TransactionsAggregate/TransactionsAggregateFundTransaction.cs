using System; // For DateTime
using System.Runtime.Serialization; // For DataContract, DataMember attributes
using PELVARA.Bob.DTO.Reference; // For Reference
using PELVARA.Bob.DTO.TravelFund; // For FundTransactionType, FundTransactionStatus
using PELVARA.Bob.DTO.Ticket;     // For PaymentCaptureStatus

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
    /// <summary>
    /// Wrapping class for eagregate fund transactions.
    /// </summary>
    [DataContract]
    public class TransactionsAggregateFundTransaction
    {
        /* PROPERTIES */

        /// <summary>
        /// The fund transaction ID.
        /// </summary>
        [Identifier]
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id
        {
            // Marked with Identifier like CustomerId, setting these two apart from the descriptive
            // fields.
            get; set;
        }

        /// <summary>
        /// When the fund transaction occurred.
        /// </summary>
        [DataMember(Name = "time")]
        [System.Text.Json.Serialization.JsonPropertyName("time")]
        public DateTime Time
        {
            get; set;
        }

        /// <summary>
        /// Aggregated Fund customer ID.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerId")]
        [System.Text.Json.Serialization.JsonPropertyName("customerId")]
        public int CustomerId
        {
            get; set;
        }

        /// <summary>
        /// Aggregated Fund customer email.
        /// </summary>
        [DataMember(Name = "customerEmail")]
        [System.Text.Json.Serialization.JsonPropertyName("customerEmail")]
        public string CustomerEmail
        {
            get; set;
        }

        /// <summary>
        /// Aggregated Fund customer phone number.
        /// </summary>
        [DataMember(Name = "customerPhoneNumber")]
        [System.Text.Json.Serialization.JsonPropertyName("customerPhoneNumber")]
        public string CustomerPhoneNumber
        {
            get; set;
        }

        /// <summary>
        /// Balance delta.
        /// </summary>
        [DataMember(Name = "delta100")]
        [System.Text.Json.Serialization.JsonPropertyName("delta100")]
        public int Delta100
        {
            // Signed amount in hundredths, so a negative value lowers the balance; -2000 takes
            // 20.00 off the fund.
            get; set;
        }

        /// <summary>
        /// Credited amount.
        /// </summary>
        [DataMember(Name = "creditedAmount100")]
        [System.Text.Json.Serialization.JsonPropertyName("creditedAmount100")]
        public int CreditedAmount100
        {
            // In hundredths like Delta100; 1500 means 15.00.
            get; set;
        }

        /// <summary>
        /// The fund transaction type.
        /// </summary>
        [DataMember(Name = "fundTransactionTypeValue")]
        [System.Text.Json.Serialization.JsonPropertyName("fundTransactionTypeValue")]
        public FundTransactionType FundTransactionTypeValue
        {
            get; set;
        }

        /// <summary>
        /// The fund transaction status.
        /// </summary>
        [DataMember(Name = "fundTransactionStatusValue")]
        [System.Text.Json.Serialization.JsonPropertyName("fundTransactionStatusValue")]
        public FundTransactionStatus FundTransactionStatusValue
        {
            get; set;
        }

        /// <summary>
        /// The remaining balance on the fund, after the transaction was completed.
        /// </summary>
        [DataMember(Name = "remainingBalance")]
        [System.Text.Json.Serialization.JsonPropertyName("remainingBalance")]
        public int RemainingBalance
        {
            // Unlike the other amounts this name has no "100" suffix, so its unit cannot be read
            // from the name alone.
            get; set;
        }

        /// <summary>
        /// The fund transaction reference.
        /// </summary>
        [DataMember(Name = "reference")]
        [System.Text.Json.Serialization.JsonPropertyName("reference")]
        public Reference.Reference Reference
        {
            get; set;
        }

        /// <summary>
        /// The NETS transaction ID.
        /// </summary>
        [DataMember(Name = "netsTransactionId")]
        [System.Text.Json.Serialization.JsonPropertyName("netsTransactionId")]
        public string NetsTransactionId
        {
            get; set;
        }

        /// <summary>
        /// The Swish ID.
        /// </summary>
        [DataMember(Name = "swishId")]
        [System.Text.Json.Serialization.JsonPropertyName("swishId")]
        public string SwishId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the optional paymentCaptureStatus.order_status.
        /// </summary>
        [DataMember(Name = "paymentCaptureStatus")]
        [System.Text.Json.Serialization.JsonPropertyName("paymentCaptureStatus")]
        public PaymentCaptureStatus? PaymentCaptureStatus
        {
            // Nullable enum: null means no capture status was recorded, which differs from any
            // defined status value.
            get; set;
        }
    }
}
