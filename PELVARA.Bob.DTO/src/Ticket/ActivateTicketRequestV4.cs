using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Activate ticket request for app version 4
    /// </summary>
    [DataContract]
    public class ActivateTicketRequestV4 : IWithCorrelationId
    {
        /// <summary>
        /// Gets or sets app-based correlation identifier.
        /// </summary>
        [Required]
        [CorrelationIdFormat]
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId
        {
            // Required and format-checked; this is the only field the request carries.
            get; set;
        }
    }
}
