/*
 * Card cancellation request carrying the user identifier, with validation and identifier
 * attributes.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.CreditCard
{
	[DataContract]
	public class CreditCardCancelationRequest : IWithCustomerUserId
	{
		///
		/// Summary:
		/// The user identifier.
		///
		[ModelValidation.IdentifierFormat]
		[Identifier]
		[DataMember(Name = "userId")]
		[JsonPropertyName("userId")]
		public int UserId { get; set; }

		/// <summary>
		/// Alias of UserId for IWithCustomerUserId; without DataMember and with JsonIgnore, neither
		/// serializer writes it.
		/// </summary>
		[JsonIgnore]
		public int CustomerUserId
		{
			get { return UserId; }
			set { UserId = value; }
		}
	}
}
