/*
 * Snapshot of one travel-fund transaction: a decimal delta, a link to another transaction through
 * ParentCorrelationId, and its reservation, capture and cancellation stages. Each stage's time is
 * nullable, and any refunds are listed as TravelFundTransactionRefund entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Reference
{
    [DataContract]
    public class TravelFundTransactionResponse
    {
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }

        [DataMember(Name = "delta")]
        [JsonPropertyName("delta")]
        public decimal Delta { get; set; }

        [DataMember(Name = "timestamp")]
        [JsonPropertyName("timestamp")]
        public DateTime Timestamp { get; set; }

        [DataMember(Name = "parentCorrelationId")]
        [JsonPropertyName("parentCorrelationId")]
        public string ParentCorrelationId { get; set; }

        /// <summary>
        /// A null time marks a stage with no recorded time. ReservedAmount and CapturedAmount are
        /// non-nullable decimals, so they default to 0 and cannot by themselves show whether that
        /// stage happened.
        /// </summary>
        [DataMember(Name = "reserved")]
        [JsonPropertyName("reserved")]
        public DateTime? Reserved { get; set; }

        [DataMember(Name = "reservedAmount")]
        [JsonPropertyName("reservedAmount")]
        public decimal ReservedAmount { get; set; }

        [DataMember(Name = "captured")]
        [JsonPropertyName("captured")]
        public DateTime? Captured { get; set; }

        [DataMember(Name = "capturedAmount")]
        [JsonPropertyName("capturedAmount")]
        public decimal CapturedAmount { get; set; }

        [DataMember(Name = "cancelled")]
        [JsonPropertyName("cancelled")]
        public DateTime? Cancelled { get; set; }

        /// <summary>
        /// This list has no initializer, so it stays null unless it is assigned or present in the
        /// input.
        /// </summary>
        [DataMember(Name = "refunds")]
        [JsonPropertyName("refunds")]
        public List<TravelFundTransactionRefund> Refunds { get; set; }
    }
    
    
}
