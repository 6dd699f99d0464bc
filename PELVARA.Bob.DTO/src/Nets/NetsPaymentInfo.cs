/*
 * Top-level payment record tying together the merchant and transaction ids, when the query
 * finished, the order summary, the order information, the history lines and any errors. Nested
 * objects and lists have no initialisers, so each stays null when its key is absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsPaymentInfo
    {
        [DataMember(Name = "merchantId")]
        [JsonPropertyName("merchantId")]
        public string MerchantId { get; set; }
        /// <summary>
        /// QueryFinished is a DateTimeOffset, so it keeps the offset it was given.
        /// </summary>
        [DataMember(Name = "queryFinished")]
        [JsonPropertyName("queryFinished")]
        public DateTimeOffset QueryFinished { get; set; }
        [DataMember(Name = "transactionId")]
        [JsonPropertyName("transactionId")]
        public string TransactionId { get; set; }
        [DataMember(Name = "summary")]
        [JsonPropertyName("summary")]
        public NetsOrderSummary Summary { get; set; }
        [DataMember(Name = "orderInformation")]
        [JsonPropertyName("orderInformation")]
        public NetsOrderInformation OrderInformation { get; set; }
        [DataMember(Name = "history")]
        [JsonPropertyName("history")]
        public IList<NetsTransactionLogLine> History { get; set; }
        [DataMember(Name = "errors")]
        [JsonPropertyName("errors")]
        public IList<NetsPaymentError> Errors { get; set; }
    }
}
