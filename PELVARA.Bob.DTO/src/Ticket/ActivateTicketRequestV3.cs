using System.Runtime.Serialization; // For DataContract, DataMember
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.ActivityLogging; // For IWithTicketPurchaseId
using System.Text.Json.Serialization; // For JsonIgnore
using PELVARA.Bob.DTO.ModelValidation; // For IdentifierFormat

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Activate ticket request v3.
    /// </summary>
    [DataContract]
    public class ActivateTicketRequestV3 : IWithTicketPurchaseId
    {
        /// <summary>
        /// The id of the ticket to activate.
        /// </summary>
        [IdentifierFormat]
        [Identifier]
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Same alias as in V2: not serialized, and backed entirely by Id.
        /// </summary>
        [JsonIgnore]
        public int TicketPurchaseId
        {
            get
            {
                return Id;
            }

            set
            {
                // Writing TicketPurchaseId overwrites Id, so the two never differ.
                Id = value;
            }
        }
    }
}
