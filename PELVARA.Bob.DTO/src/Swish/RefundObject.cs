/*
 * Mirrors a Swish refund: its own id, the payer's and the original payment's references, aliases,
 * amount, currency, status, timestamps and errors. SwishCreateRefundResponse wraps one of these,
 * and SwishDetailsResponse lists them beside a payment.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class RefundObject
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [DataMember(Name = "payerPaymentReference")]
        [JsonPropertyName("payerPaymentReference")]
        public string PayerPaymentReference { get; set; }

        /// <summary>
        /// Unlike PaymentRequestObject, a refund carries OriginalPaymentReference and
        /// PayerPaymentReference instead of PayeePaymentReference.
        /// </summary>
        [DataMember(Name = "originalPaymentReference")]
        [JsonPropertyName("originalPaymentReference")]
        public string OriginalPaymentReference { get; set; }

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
        /// Stored as a double, so an amount such as 0.10 is held as the nearest binary value.
        /// PaymentRequestObject uses decimal for the same JSON name.
        /// </summary>
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public double Amount { get; set; }

        [DataMember(Name = "currency")]
        [JsonPropertyName("currency")]
        public string Currency { get; set; }

        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }

        /// <summary>
        /// Status is free text rather than an enum, so any value that arrives is accepted.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public string Status { get; set; }

        /// <summary>
        /// Kept as strings, so no date format is enforced when a refund is deserialized.
        /// </summary>
        [DataMember(Name = "dateCreated")]
        [JsonPropertyName("dateCreated")]
        public string DateCreated { get; set; }

        [DataMember(Name = "datePaid")]
        [JsonPropertyName("datePaid")]
        public string DatePaid { get; set; }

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
