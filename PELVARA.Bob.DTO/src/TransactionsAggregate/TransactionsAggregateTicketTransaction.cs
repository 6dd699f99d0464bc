using System; // For DateTime
using System.Collections.Generic; // For List<T>, IList<T>
using System.Runtime.Serialization; // For DataContract, DataMember attributes
using PELVARA.Bob.DTO.Bella;               // For OrderStatus
using PELVARA.Bob.DTO.ProductDefinitions;  // For PaymethodCategory
using PELVARA.Bob.DTO.Ticket;              // For PaymentCaptureStatus
using PELVARA.Bob.DTO.Fraud;              // For TicketingEvent

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
    /// <summary>
    /// Wrapping class for eagregate ticket transactions.
    /// </summary>
    [DataContract]
    [System.Obsolete]
    public class TransactionsAggregateTicketTransaction
    {
        /* PROPERTIES */

        /// <summary>
        /// Onboarded system order ID.
        /// </summary>
        [Identifier]
        [DataMember(Name = "orderId")]
        [System.Text.Json.Serialization.JsonPropertyName("orderId")]
        public int OrderId
        {
            // The whole class carries System.Obsolete, so every use produces a compiler warning,
            // including its use in TransactionsAggregateWrapper.
            get; set;
        }

        /// <summary>
        /// Gets or sets the bob ticketID.
        /// </summary>
        [DataMember(Name = "bobTicketId")]
        [System.Text.Json.Serialization.JsonPropertyName("bobTicketId")]
        public string BobTicketId
        {
            get; set;
        }

        /// <summary>
        /// Aggregated Order customer ID.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerId")]
        [System.Text.Json.Serialization.JsonPropertyName("customerId")]
        public int CustomerId
        {
            get; set;
        }

        /// <summary>
        /// Aggregated Order customer email.
        /// </summary>
        [DataMember(Name = "customerEmail")]
        [System.Text.Json.Serialization.JsonPropertyName("customerEmail")]
        public string CustomerEmail
        {
            get; set;
        }

        /// <summary>
        /// Aggregated Order customer phone number.
        /// </summary>
        [DataMember(Name = "customerPhoneNumber")]
        [System.Text.Json.Serialization.JsonPropertyName("customerPhoneNumber")]
        public string CustomerPhoneNumber
        {
            get; set;
        }

        /// <summary>
        /// Aggregated Order credited amount.
        /// </summary>
        [DataMember(Name = "creditedAmount100")]
        [System.Text.Json.Serialization.JsonPropertyName("creditedAmount100")]
        public int CreditedAmount100
        {
            // Credited amount in hundredths; 500 means 5.00.
            get; set;
        }

        /// <summary>
        /// Device identifier (e.g. email, phone number, barcode etc.)
        /// </summary>
        [DataMember(Name = "deviceId")]
        [System.Text.Json.Serialization.JsonPropertyName("deviceId")]
        public string DeviceId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the time of issue. If the ticket order was issued in a non healthy way,
        /// this may differ from vt.time.
        /// </summary>
        [DataMember(Name = "timeOfIssue")]
        [System.Text.Json.Serialization.JsonPropertyName("timeOfIssue")]
        public DateTime TimeOfIssue
        {
            // Non-nullable, so a missing value deserializes as DateTime.MinValue.
            get; set;
        }

        /// <summary>
        /// Order creation date.
        /// </summary>
        [DataMember(Name = "created")]
        [System.Text.Json.Serialization.JsonPropertyName("created")]
        public DateTime Created
        {
            get; set;
        }

        /// <summary>
        /// Order status value.
        /// </summary>
        [DataMember(Name = "orderStatusValue")]
        [System.Text.Json.Serialization.JsonPropertyName("orderStatusValue")]
        public OrderStatus OrderStatusValue
        {
            get; set;
        }

        /// <summary>
        /// Gets a value indicating whether the Order was issued with Paymethod nets, swish or fund.
        /// </summary>
        [DataMember(Name = "paymethodValue")]
        [System.Text.Json.Serialization.JsonPropertyName("paymethodValue")]
        public PaymethodCategory PaymethodValue
        {
            // Enum values are written as numbers unless a string converter is configured.
            get; set;
        }

        /// <summary>
        /// Gets aggregated result if nets_transaction_id IS NOT NULL OR '' OR ' '.
        /// </summary>
        [DataMember(Name = "netsTransactionId")]
        [System.Text.Json.Serialization.JsonPropertyName("netsTransactionId")]
        public string NetsTransactionId
        {
            // Per its summary, this is filled only when the source id is not null, empty or blank,
            // so null here means no payment id of that kind.
            get; set;
        }

        /// <summary>
        /// Gets aggregated result if swish_uuid IS NOT NULL OR '' OR ' '.
        /// </summary>
        [DataMember(Name = "swishId")]
        [System.Text.Json.Serialization.JsonPropertyName("swishId")]
        public string SwishId
        {
            get; set;
        }

        /// <summary>
        /// Gets a value indicating whether MessageToBusValue is not empty.
        /// </summary>
        [DataMember(Name = "mtbNotEmpty")]
        [System.Text.Json.Serialization.JsonPropertyName("mtbNotEmpty")]
        public bool MtbNotEmpty
        {
            // A flag only; the message content itself is not part of this contract.
            get; set;
        }

        /// <summary>
        /// TicketInfo collection.
        /// </summary>
        [DataMember(Name = "ticketInfos")]
        [System.Text.Json.Serialization.JsonPropertyName("ticketInfos")]
        public List<TransactionsAggregateTicketInfo> TicketInfos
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
            // Null means no capture status was recorded.
            get; set;
        }

        /// <summary>
        /// All Events related to the order.
        /// </summary>
        [DataMember(Name = "events")]
        [System.Text.Json.Serialization.JsonPropertyName("events")]
        public IList<TicketingEvent> Events
        {
            // Declared as IList rather than List, so the deserializer picks the concrete type; may
            // be null when no events are loaded.
            get; set;
        }
    }
}
