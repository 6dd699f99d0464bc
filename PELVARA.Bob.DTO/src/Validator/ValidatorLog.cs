/*
 * Holds one log record from a validator log search: time, severity, program, message and host.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class ValidatorLog
    {
        [DataMember(Name = "timestamp")]
        [JsonPropertyName("timestamp")]
        public DateTimeOffset Timestamp { get; set; }

        [DataMember(Name = "severity")]
        [JsonPropertyName("severity")]
        public string Severity { get; set; }

        [DataMember(Name = "program")]
        [JsonPropertyName("program")]
        public string Program { get; set; }

        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }

        /// <summary>
        /// Unlike Syslog, this record carries a host and a plain severity string in place of
        /// logsource and severityLabel.
        /// </summary>
        [DataMember(Name = "host")]
        [JsonPropertyName("host")]
        public string Host { get; set; }
    }
}
