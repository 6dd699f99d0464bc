/*
 * Delivery report for an SMS, bound from JSON with System.Text.Json. Only Id and ResultCode carry
 * Required, which DataAnnotations validation checks after binding.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.Sergel
{

    //Document describing the report format used by Sergel https://www.sergel.se/globalassets/affarsmanniska/dokumentation/sergel-structured-sms-v1.0.pdf
    public class SmsDeliveryReportDto
    {

        /// <summary>
        /// The four string members default to an empty string, so a key the JSON omits leaves them
        /// empty rather than null.
        /// </summary>
        [JsonPropertyName("refId")]
        public string RefId { get; set; } = string.Empty;

        /// <summary>
        /// Required rejects the empty-string default because AllowEmptyStrings is false unless set,
        /// so validation passes only when a non-empty id is supplied.
        /// </summary>
        [Required]
        [JsonPropertyName("id")]
        public string Id { get; set; } = string.Empty;

        [JsonPropertyName("operator")]
        public string Operator { get; set; } = string.Empty;

        [JsonPropertyName("operatorResultCode")]
        public string OperatorResultCode { get; set; } = string.Empty;

        /// <summary>
        /// These DateTime members are not nullable, so a missing timestamp is left at
        /// DateTime.MinValue.
        /// </summary>
        [JsonPropertyName("sentTimestamp")]
        public DateTime SentTimestamp { get; set; }

        [JsonPropertyName("timestamp")]
        public DateTime Timestamp { get; set; }

        [Required]
        [JsonPropertyName("resultCode")]
        public SmsDeliveryResult ResultCode { get; set; }

        [JsonPropertyName("segments")]
        public int Segments { get; set; }

        /// <summary>
        /// Both dictionaries have no initializer, so they stay null when the report omits them.
        /// </summary>
        [JsonPropertyName("gateCustomParameters")]
        public Dictionary<string, string> GateCustomParameters { get; set; }

        [JsonPropertyName("customParameters")]
        public Dictionary<string, string> CustomParameters { get; set; }

        [JsonPropertyName("received")]
        public DateTime Received { get; set; }

    }
}
