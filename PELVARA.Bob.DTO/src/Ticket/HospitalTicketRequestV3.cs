using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.ModelValidation;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Chemo ticket request V3. Now with Bearer token provided path.
    /// </summary>
    [DataContract]
    public class HospitalTicketRequestV3
    {
        /// <summary>
        /// Gets or sets a list of appointment that will apear as valid tickets.
        /// </summary>
        [CollectionLength]
        [DataMember(Name = "appointments")]
        [System.Text.Json.Serialization.JsonPropertyName("appointments")]
        public List<HospitalAppointment> Appointments { get; set; }

        /// <summary>
        /// Gets or sets Bearer token (JWT's or similar), this can for instance relate to Hospital Ticket.
        /// </summary>
        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [System.Text.Json.Serialization.JsonPropertyName("bearerToken")]
        public string BearerToken
        {
            // Required here, unlike the V2 request, which has no Required fields; V3 has no
            // DeviceId.
            get; set;
        }

        /// <summary>
        /// Gets or sets a reference to an external system valid for process tracking only.
        /// </summary>
        [DataMember(Name = "reference")]
        [System.Text.Json.Serialization.JsonPropertyName("reference")]
        public string Reference { get; set; }
    }
}
