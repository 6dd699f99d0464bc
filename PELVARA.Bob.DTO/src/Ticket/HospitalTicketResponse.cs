using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Response of a Chemo ticket request.
    /// </summary>
    [DataContract]
    public class HospitalTicketResponse
    {
        /// <summary>
        /// Gets or sets a list of OrderId where an activation code and barcode is available.
        /// </summary>
        [DataMember(Name = "correlationIds")]
        [System.Text.Json.Serialization.JsonPropertyName("correlationIds")]
        public List<string> CorrelationIds { get; set; }
    }
}
