using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Chemo ticket request.
    /// </summary>
    [DataContract]
    public class HospitalTicketRequest
    {
        /// <summary>
        /// Gets or sets a list of appointment that will apear as valid tickets.
        /// </summary>
        [DataMember(Name = "appointments")]
        [System.Text.Json.Serialization.JsonPropertyName("appointments")]
        public IList<DateTime> Appointments { get; set; }

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        [Required]
        [DataMember(Name = "deviceId")]
        [System.Text.Json.Serialization.JsonPropertyName("deviceId")]
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets a reference to an external system valid for process tracking only.
        /// </summary>
        [Required]
        [DataMember(Name = "reference")]
        [System.Text.Json.Serialization.JsonPropertyName("reference")]
        public string Reference { get; set; }
    }
}
