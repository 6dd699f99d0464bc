/*
 * One refund within TravelFundTransactionResponse.Refunds, recording a correlation id, when it
 * happened and an amount. The amount is a decimal, so it keeps exact decimal values rather than
 * binary floating point.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Reference
{
    public class TravelFundTransactionRefund
    {
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }

        [DataMember(Name = "timestamp")]
        [JsonPropertyName("timestamp")]
        public DateTime Timestamp { get; set; }

        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public decimal Amount { get; set; }
    }
}
