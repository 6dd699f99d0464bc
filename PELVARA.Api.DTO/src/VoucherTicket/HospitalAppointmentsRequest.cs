/*
 * Request for hospital appointments by SSN, which inherits AbstractChecksumRequest, plus the
 * appointment shape with update, planned and activation times and a count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

#nullable enable

namespace PELVARA.Api.DTO.VoucherTicket
{
    [DataContract]
    public class HospitalAppointmentsRequest : AbstractChecksumRequest
    {
        /// <summary>
        /// Declared nullable but Required, so null, empty or whitespace fails validation; accepted
        /// length is 9 to 20 characters.
        /// </summary>
        [Required]
        [StringLength(20, MinimumLength = 9)]
        [DataMember(Name = "ssn")]
        [JsonPropertyName("ssn")]
        public string? SSN { get; set; }
    }

    [DataContract]
    public class HospitalAppointment
    {
        [DataMember(Name = "updated")]
        [JsonPropertyName("updated")]
        public DateTime Updated { get; set; }

        [DataMember(Name = "planned")]
        [JsonPropertyName("planned")]
        public DateTime Planned { get; set; }

        /// <summary>
        /// Activated and Count are nullable and stay null when absent, unlike Updated and Planned.
        /// </summary>
        [DataMember(Name = "activated")]
        [JsonPropertyName("activated")]
        public DateTime? Activated { get; set; }

        [DataMember(Name = "count")]
        [JsonPropertyName("count")]
        public int? Count { get; set; }
    }
}
