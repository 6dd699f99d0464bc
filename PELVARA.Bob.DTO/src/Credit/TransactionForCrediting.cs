/*
 * Crediting view that joins a ticket order and a fund transaction, holding credited and total
 * amounts in hundredths, contact details, the customer and fund balance, and the fund transaction
 * status.
 */
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.TravelFund;

namespace PELVARA.Bob.DTO.Credit
{
	/// <summary>
	/// Explicit contract name transactionForCrediting decouples DataContract output from the class
	/// name.
	/// </summary>
	[DataContract(Name = "transactionForCrediting")]
	public class TransactionForCrediting
	{
		[Identifier]
		[DataMember(Name = "ticketOrderId")]
		[JsonPropertyName("ticketOrderId")]
		public int TicketOrderId { get; set; }

		[Identifier]
		[DataMember(Name = "fundTransactionId")]
		[JsonPropertyName("fundTransactionId")]
		public int FundTransactionId { get; set; }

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

		[DataMember(Name = "phoneNumber")]
		[JsonPropertyName("phoneNumber")]
		public string PhoneNumber { get; set; }

		[DataMember(Name = "email")]
		[JsonPropertyName("email")]
		public string Email { get; set; }

		/// <summary>
		/// Typed as PaymethodCategory, while the ticket and travel fund crediting types use
		/// Paymethod under the same name paymethod.
		/// </summary>
		[DataMember(Name = "paymethod")]
		[JsonPropertyName("paymethod")]
		public PaymethodCategory Paymethod { get; set; }

		[Identifier]
		[DataMember(Name = "customerId")]
		[JsonPropertyName("customerId")]
		public int CustomerId { get; set; }

		[DataMember(Name = "customerFundBalance100")]
		[JsonPropertyName("customerFundBalance100")]
		public int CustomerFundBalance100 { get; set; }

		/// <summary>
		/// Serialized as statusValue, matching TravelFundTransactionForCrediting, so both share the
		/// name for FundTransactionStatus.
		/// </summary>
		[DataMember(Name = "statusValue")]
		[JsonPropertyName("statusValue")]
		public FundTransactionStatus StatusValue { get; set; }
	}
}
