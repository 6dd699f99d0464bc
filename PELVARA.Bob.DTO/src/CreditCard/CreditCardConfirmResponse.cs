/*
 * Confirmation result adding a CreditCardStatus, serialized as status, to the BaseActivityResponse
 * members.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.CreditCard
{
	[DataContract]
	public class CreditCardConfirmResponse : BaseActivityResponse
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
