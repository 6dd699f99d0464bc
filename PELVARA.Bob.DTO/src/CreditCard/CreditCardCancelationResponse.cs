/*
 * Cancellation result adding a CreditCardStatus, serialized as status, to whatever
 * BaseActivityResponse carries.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.CreditCard
{
	[DataContract]
	public class CreditCardCancelationResponse : BaseActivityResponse
	{
		///
		/// Summary:
		/// The current status.
		///
		[DataMember(Name = "status")]
		[JsonPropertyName("status")]
		public CreditCardStatus Status { get; set; }
	}
}
