using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.CreditCard
{
	/// <summary>
	/// Implements IWithoutCustomerUserId, so no user id is read from the body.
	/// </summary>
	[DataContract]
	public class CreditCardConfirmRequest : IWithoutCustomerUserId
	{
		/// <summary>
		/// The transaction id for the registration boarding card process to confirm.
		/// </summary>
		[DataMember(Name = "transactionId")]
		[JsonPropertyName("transactionId")]
		public string TransactionId { get; set; }
	}
}
