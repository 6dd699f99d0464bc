/*
 * Holds one syslog line reported for a validator: its source, program, severity label, message and
 * time.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class Syslog
    {
        [DataMember(Name = "logsource")]
        [JsonPropertyName("logsource")]
        public string Logsource { get; set; }

        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }

        /// <summary>
        /// A DateTimeOffset, so the offset travels with the time, unlike the DateTime used for
        /// LastReport in the validator types.
        /// </summary>
        [DataMember(Name = "timestamp")]
        [JsonPropertyName("timestamp")]
        public DateTimeOffset Timestamp { get; set; }

        [DataMember(Name = "program")]
        [JsonPropertyName("program")]
        public string Program { get; set; }

        [DataMember(Name = "severityLabel")]
        [JsonPropertyName("severityLabel")]
        public string SeverityLabel { get; set; }
    }
}
