using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.CreditCard
{
	/// <summary>
	/// Lacks DataContract, so the DataMember attributes are ignored by DataContractSerializer; JSON
	/// names still apply.
	/// </summary>
	public class CreditCardRegResponseV2 : BaseActivityResponse
	{
		///
		/// Summary:
		/// The redirection URL for the registration boarding card process.
		///
		[DataMember(Name = "url")]
		[JsonPropertyName("url")]
		public string Url { get; set; }

		///
		/// Summary:
		/// A randomly generated UUID. Included at redirect. Client should include this in
		/// the confirm step.
		///
		[DataMember(Name = "correlationId")]
		[JsonPropertyName("correlationId")]
		public string CorrelationId { get; set; }

		///
		/// Summary:
		/// The current status.
		///
		[DataMember(Name = "status")]
		[JsonPropertyName("status")]
		public CreditCardStatus Status { get; set; }
	}
}
