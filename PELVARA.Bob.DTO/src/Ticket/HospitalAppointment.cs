using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// A appointment for hospital ticket request V2-V3.
    /// </summary>
    [DataContract]
    public class HospitalAppointment
    {
        /// <summary>
        /// Gets or sets the planned appointment.
        /// </summary>
        [DataMember(Name = "date")]
        [System.Text.Json.Serialization.JsonPropertyName("date")]
        public DateTime Planned { get; set; }

        /// <summary>
        /// Gets or sets the number of the appointment in a series.
        /// </summary>
        [DataMember(Name = "count")]
        [System.Text.Json.Serialization.JsonPropertyName("count")]
        public int? Count { get; set; }
    }
}
