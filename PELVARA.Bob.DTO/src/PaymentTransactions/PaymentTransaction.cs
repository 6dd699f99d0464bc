/*
 * Describes one payment transaction as a serializable record, with identical DataMember and
 * JsonPropertyName names so both serializers use the same fields.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.PaymentTransactions
{
    [DataContract]
    public class PaymentTransaction
    {
        [DataMember(Name = "transactionId")]
        [JsonPropertyName("transactionId")]
        public string TransactionId { get; set; }

        [DataMember(Name = "transactionType")]
        [JsonPropertyName("transactionType")]
        public PaymentTransactionType TransactionType { get; set; }

        [DataMember(Name = "dateTime")]
        [JsonPropertyName("dateTime")]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// An int, so a payload without amount100 deserializes as 0 rather than failing.
        /// </summary>
        [DataMember(Name = "amount100")]
        [JsonPropertyName("amount100")]
        public int Amount100 { get; set; }
    }
}
