/*
 * Carries only a correlation id for a ticket issue request, exposed through IWithCorrelationId.
 * Required rejects a null, empty or whitespace value at validation, even though the null! default
 * lets the object be built without one.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;

// ReSharper disable RedundantCommaInArrayInitializer

// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class IssueTicketRequestV5 : IWithCorrelationId
    {
        [Required]
        [CorrelationIdFormat]
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; } = null!;
    }
}
