/*
 * Another view of a Swish payment, with mostly the same field names as PaymentRequestObject. It
 * has no callbackUrl, keeps the amount as text, and parses the two timestamps into nullable
 * DateTime.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishPaymentInfo
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [DataMember(Name = "paymentReference")]
        [JsonPropertyName("paymentReference")]
        public string PaymentReference { get; set; }

        [DataMember(Name = "payeeAlias")]
        [JsonPropertyName("payeeAlias")]
        public string PayeeAlias { get; set; }

        [DataMember(Name = "payeePaymentReference")]
        [JsonPropertyName("payeePaymentReference")]
        public string PayeePaymentReference { get; set; }

        [DataMember(Name = "payerAlias")]
        [JsonPropertyName("payerAlias")]
        public string PayerAlias { get; set; }

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public string Status { get; set; }

        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }

        /// <summary>
        /// A string rather than a decimal, so the amount is carried as text and nothing here parses
        /// it into a number.
        /// </summary>
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public string Amount { get; set; }

        [DataMember(Name = "currency")]
        [JsonPropertyName("currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Nullable DateTime, so an absent or null timestamp becomes null. A value that is present
        /// must parse as a date for System.Text.Json deserialization to succeed.
        /// </summary>
        [DataMember(Name = "dateCreated")]
        [JsonPropertyName("dateCreated")]
        public DateTime? DateCreated { get; set; }

        [DataMember(Name = "datePaid")]
        [JsonPropertyName("datePaid")]
        public DateTime? DatePaid { get; set; }

        /// <summary>
        /// The error fields are independent strings, and nothing in this class ties them to Status.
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
