/*
 * Travel fund transaction data for crediting: fund transaction and customer identifiers, credited
 * and total amounts in hundredths, contact details, pay method, fund balance and transaction
 * status.
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.BellaProduct;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.TravelFund;

namespace PELVARA.Bob.DTO.Credit
{
	/// <summary>
	/// Explicit contract name travelFundTransactionForCrediting fixes the DataContract name
	/// independently of the class name.
	/// </summary>
	[DataContract(Name = "travelFundTransactionForCrediting")]
	public class TravelFundTransactionForCrediting
	{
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

		[Identifier]
		[DataMember(Name = "customerId")]
		[JsonPropertyName("customerId")]
		public int CustomerId { get; set; }

		[DataMember(Name = "phoneNumber")]
		[JsonPropertyName("phoneNumber")]
		public string PhoneNumber { get; set; }

		[DataMember(Name = "email")]
		[JsonPropertyName("email")]
		public string Email { get; set; }

		/// <summary>
		/// Uses Paymethod from BellaProduct, unlike TransactionForCrediting, which uses
		/// PaymethodCategory under the same serialized name.
		/// </summary>
		[DataMember(Name = "paymethod")]
		[JsonPropertyName("paymethod")]
		public Paymethod Paymethod { get; set; }
		
		/// <summary>
		/// Unlike the ticket crediting type, this carries the customer's fund balance and a
		/// FundTransactionStatus.
		/// </summary>
		[DataMember(Name = "customerFundBalance100")]
		[JsonPropertyName("customerFundBalance100")]
		public int CustomerFundBalance100 { get; set; }

		[DataMember(Name = "statusValue")]
		[JsonPropertyName("statusValue")]
		public FundTransactionStatus StatusValue { get; set; }
	}
}
