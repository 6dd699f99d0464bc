/*
 * One line of a transaction history: the amount and time of an operation, its description, its
 * operation name, batch number and TransactionReconRef, and its response code, text and source.
 * Only Amount is numeric. The codes and references are strings, so leading zeros or non-digit
 * characters survive.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsTransactionLogLine
    {
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public int Amount { get; set; }
        /// <summary>
        /// DateTime is a DateTimeOffset, so the time keeps its offset when round-tripped.
        /// </summary>
        [DataMember(Name = "dateTime")]
        [JsonPropertyName("dateTime")]
        public DateTimeOffset DateTime { get; set; }
        [DataMember(Name = "description")]
        [JsonPropertyName("description")]
        public string Description { get; set; }
        [DataMember(Name = "operation")]
        [JsonPropertyName("operation")]
        public string Operation { get; set; }
        [DataMember(Name = "batchNumber")]
        [JsonPropertyName("batchNumber")]
        public string BatchNumber { get; set; }
        [DataMember(Name = "transactionReconRef")]
        [JsonPropertyName("transactionReconRef")]
        public string TransactionReconRef { get; set; }
        [DataMember(Name = "responseCode")]
        [JsonPropertyName("responseCode")]
        public string ResponseCode { get; set; }
        [DataMember(Name = "responseText")]
        [JsonPropertyName("responseText")]
        public string ResponseText { get; set; }
        [DataMember(Name = "responseSource")]
        [JsonPropertyName("responseSource")]
        public string ResponseSource { get; set; }
    }
}
