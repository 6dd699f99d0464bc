/*
 * Records one service journal for a validator, with the user id and name attached to it, a status,
 * a time and a report. Its ValidatorServiceJournalLog entries are nested in a list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class ValidatorServiceJournal
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "validatorId")]
        [JsonPropertyName("validatorId")]
        public string ValidatorId { get; set; }

        /// <summary>
        /// A raw int rather than an enum, so its meaning is set outside this type; the log entries'
        /// Status is the same.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public int Status { get; set; }

        /// <summary>
        /// Only the name says UTC; nothing in this type sets or checks the DateTime Kind.
        /// </summary>
        [DataMember(Name = "timeUtc")]
        [JsonPropertyName("timeUtc")]
        public DateTime TimeUtc { get; set; }

        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "userName")]
        [JsonPropertyName("userName")]
        public string UserName { get; set; }

        [DataMember(Name = "report")]
        [JsonPropertyName("report")]
        public string Report { get; set; }

        [DataMember(Name = "validatorServiceJournalLog")]
        [JsonPropertyName("validatorServiceJournalLog")]
        public IList<ValidatorServiceJournalLog> ValidatorServiceJournalLog { get; set; }
    }
}
