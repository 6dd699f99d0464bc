/*
 * Add-funds request whose only payload is a correlation identifier, which must be present and pass
 * the CorrelationIdFormat check during model validation.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.Ticket;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// The CorrelationId property below satisfies IWithCorrelationId.
	/// </summary>
	[DataContract]
	public class AddFundsRequestV3 : IWithCorrelationId
	{
	/// <summary>
	/// Gets or sets the correlation id
	/// </summary>
	[Required]
	[CorrelationIdFormat]
	[DataMember(Name = "correlationId")]
	[JsonPropertyName("correlationId")]
	public string CorrelationId { get; set; }
	}
}
