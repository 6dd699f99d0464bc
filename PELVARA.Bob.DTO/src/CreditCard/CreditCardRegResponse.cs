using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.CreditCard
{
	/// <summary>
	/// Status returned alongside the redirect url.
	/// </summary>
	[DataContract]
	public class CreditCardRegResponse : BaseActivityResponse
	{
		/// <summary>
		/// The redirection url for the registration boarding card process.
		/// </summary>
		[DataMember(Name = "url")]
		[JsonPropertyName("url")]
		public string Url { get; set; }

		///
		/// Summary:
		/// The current status.
		///
		[DataMember(Name = "status")]
		[JsonPropertyName("status")]
		public CreditCardStatus Status { get; set; }
	}
}
