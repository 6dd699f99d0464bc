/*
 * Ticket transaction data needed to credit a customer: the purchase it belongs to, credited and
 * total amounts in hundredths, contact details and pay method.
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.BellaProduct;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Credit
{
	/// <summary>
	/// The contract name is set explicitly, so DataContract serialization uses
	/// ticketTransactionForCrediting rather than the class name.
	/// </summary>
	[DataContract(Name = "ticketTransactionForCrediting")]
	public class TicketTransactionForCrediting
	{
		[Identifier]
		[DataMember(Name = "ticketPurchaseId")]
		[JsonPropertyName("ticketPurchaseId")]
		public int TicketPurchaseId { get; set; }

		/// <summary>
		/// The amount to be credited in hundredths
		/// </summary>
		[DataMember(Name = "creditedAmount100")]
		[JsonPropertyName("creditedAmount100")]
		public int CreditedAmount100 { get; set; }

		/// <summary>
		/// The total price in the order in hundredth parts of currency
		/// </summary>
		[DataMember(Name = "totalFareAmount")]
		[JsonPropertyName("totalFareAmount")]
		public int TotalFareAmount { get; set; }

		[Identifier]
		[DataMember(Name = "customerId")]
		[JsonPropertyName("customerId")]
		public int CustomerId { get; set; }

		/// <summary>
		/// Contact fields are plain strings with no validation attributes, so either may arrive
		/// null or empty.
		/// </summary>
		[DataMember(Name = "phoneNumber")]
		[JsonPropertyName("phoneNumber")]
		public string PhoneNumber { get; set; }

		[DataMember(Name = "email")]
		[JsonPropertyName("email")]
		public string Email { get; set; }

		[DataMember(Name = "paymethod")]
		[JsonPropertyName("paymethod")]
		public Paymethod Paymethod { get; set; }
	}
}
