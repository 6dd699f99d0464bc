/*
 * Mirrors a Swish payment request: its references, payer and payee aliases, amount, currency,
 * status, timestamps and error details. SwishDetailsResponse pairs one of these with the refunds
 * listed beside it. No value is parsed or checked here.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class PaymentRequestObject
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [DataMember(Name = "payeePaymentReference")]
        [JsonPropertyName("payeePaymentReference")]
        public string PayeePaymentReference { get; set; }

        [DataMember(Name = "paymentReference")]
        [JsonPropertyName("paymentReference")]
        public string PaymentReference { get; set; }

        [DataMember(Name = "callbackUrl")]
        [JsonPropertyName("callbackUrl")]
        public string CallbackUrl { get; set; }

        [DataMember(Name = "payerAlias")]
        [JsonPropertyName("payerAlias")]
        public string PayerAlias { get; set; }

        [DataMember(Name = "payeeAlias")]
        [JsonPropertyName("payeeAlias")]
        public string PayeeAlias { get; set; }

        /// <summary>
        /// decimal keeps a base-10 amount such as 100.50 exact. RefundObject stores its amount as
        /// double and SwishPaymentInfo stores it as a string, so moving amounts between these types
        /// needs explicit conversion.
        /// </summary>
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public decimal Amount { get; set; }

        [DataMember(Name = "currency")]
        [JsonPropertyName("currency")]
        public string Currency { get; set; }

        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public string Status { get; set; }

        /// <summary>
        /// Both timestamps stay as the received text with no parsing, unlike SwishPaymentInfo,
        /// which binds the same names to DateTime?.
        /// </summary>
        [DataMember(Name = "dateCreated")]
        [JsonPropertyName("dateCreated")]
        public string DateCreated { get; set; }

        [DataMember(Name = "datePaid")]
        [JsonPropertyName("datePaid")]
        public string DatePaid { get; set; }

        /// <summary>
        /// ErrorCode and ErrorMessage are plain strings with no link to Status in this class, and
        /// nothing here keeps them consistent.
        /// </summary>
        [DataMember(Name = "errorCode")]
        [JsonPropertyName("errorCode")]
        public string ErrorCode { get; set; }

        [DataMember(Name = "errorMessage")]
        [JsonPropertyName("errorMessage")]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "additionalInformation")]
        [JsonPropertyName("additionalInformation")]
        public string AdditionalInformation { get; set; }
    }
}
