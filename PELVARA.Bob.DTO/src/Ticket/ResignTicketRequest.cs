/*
 * Identifies one ticket purchase by its integer id, exposed through IWithTicketPurchaseId from the
 * activity logging namespace.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ModelValidation;

// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class ResignTicketRequest : IWithTicketPurchaseId
    {
        /// <summary>
        /// This is an int, so an omitted key leaves the default 0 for the attributes below to
        /// judge.
        /// </summary>
        [Identifier]
        [IdentifierFormat]
        [DataMember(Name = "ticketPurchaseId")]
        [JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId { get; set; }
    }
}
