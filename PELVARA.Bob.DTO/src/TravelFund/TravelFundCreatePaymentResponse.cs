using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// There is no parameterless constructor, so deserializers that need one cannot build this type
	/// without extra setup.
	/// </summary>
	[DataContract]
	public class TravelFundCreatePaymentResponse
	{
	/// <summary>
	/// Gets or sets the correlation Id used by the system for audit purposes.
	/// </summary>
	[DataMember(Name = "correlationId")]
	[JsonPropertyName("correlationId")]
	public string CorrelationId { get; set; }

	/// <summary>
	/// Initializes a new instance with the given correlation Id.
	/// </summary>
	public TravelFundCreatePaymentResponse(string correlationId)
	{
		// Stored exactly as passed; null is not rejected.
		CorrelationId = correlationId;
	}
	}
}
