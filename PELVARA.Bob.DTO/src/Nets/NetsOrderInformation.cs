/*
 * Order details within payment information: amount, currency, order number, description, fee,
 * rounding amount, total and a timestamp with offset. Amounts are plain ints with no validation
 * attributes. Total is not computed from the other figures; it holds only what is set or
 * deserialized.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsOrderInformation
    {
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public int Amount { get; set; }
        [DataMember(Name = "currency")]
        [JsonPropertyName("currency")]
        public string Currency { get; set; }
        [DataMember(Name = "orderNumber")]
        [JsonPropertyName("orderNumber")]
        public string OrderNumber { get; set; }
        [DataMember(Name = "orderDescription")]
        [JsonPropertyName("orderDescription")]
        public string OrderDescription { get; set; }
        [DataMember(Name = "fee")]
        [JsonPropertyName("fee")]
        public int Fee { get; set; }
        [DataMember(Name = "roundingAmount")]
        [JsonPropertyName("roundingAmount")]
        public int RoundingAmount { get; set; }
        [DataMember(Name = "total")]
        [JsonPropertyName("total")]
        public int Total { get; set; }
        /// <summary>
        /// Timestamp is exchanged under the key timeStamp.
        /// </summary>
        [DataMember(Name = "timeStamp")]
        [JsonPropertyName("timeStamp")]
        public DateTimeOffset Timestamp { get; set; }
    }
}
