using System.Collections.Generic; // For List<HospitalAppointment>
using System.Runtime.Serialization; // For DataContract, DataMember
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Chemo ticket request V2. Now with numbered appointments.
    /// </summary>
    [DataContract]
    public class HospitalTicketRequestV2
    {
        /// <summary>
        /// Gets or sets a list of appointment that will apear as valid tickets.
        /// </summary>
        [DataMember(Name = "appointments")]
        [System.Text.Json.Serialization.JsonPropertyName("appointments")]
        public List<HospitalAppointment> Appointments { get; set; }

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        [DataMember(Name = "deviceId")]
        [System.Text.Json.Serialization.JsonPropertyName("deviceId")]
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets a reference to an external system valid for process tracking only.
        /// </summary>
        [DataMember(Name = "reference")]
        [System.Text.Json.Serialization.JsonPropertyName("reference")]
        public string Reference { get; set; }
    }
}
