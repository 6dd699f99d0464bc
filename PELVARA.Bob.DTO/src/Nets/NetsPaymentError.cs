/*
 * One error reported for a payment: the operation it arose in, its response code, text and source,
 * and when it happened. The property DateTime shares its name with the System.DateTime type but is
 * a DateTimeOffset, so the offset is kept.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsPaymentError
    {
        [DataMember(Name = "operation")]
        [JsonPropertyName("operation")]
        public string Operation { get; set; }
        [DataMember(Name = "responseCode")]
        [JsonPropertyName("responseCode")]
        public string ResponseCode { get; set; }
        [DataMember(Name = "responseText")]
        [JsonPropertyName("responseText")]
        public string ResponseText { get; set; }
        [DataMember(Name = "responseSource")]
        [JsonPropertyName("responseSource")]
        public string ResponseSource { get; set; }
        [DataMember(Name = "dateTime")]
        [JsonPropertyName("dateTime")]
        public DateTimeOffset DateTime { get; set; }
    }
}
