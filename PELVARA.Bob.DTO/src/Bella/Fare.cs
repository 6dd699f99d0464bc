using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Bella {
	/// <summary>
	/// VAT is in hundredths: 2500 is 25.00 percent; 834 means 8.34 in currency.
	/// </summary>
	[DataContract]
	public class Fare {
		///
		/// Summary:
		/// Amount of currency in hundredth parts.
		///
		[DataMember(Name = "amount")]
		[JsonPropertyName("amount")]
		public int Amount { get; set; }

		///
		/// Summary:
		/// The currency.
		///
		[DataMember(Name = "currency")]
		[JsonPropertyName("currency")]
		public string Currency { get; set; }

		///
		/// Summary:
		/// VAT amount, for example 834.
		///
		[DataMember(Name = "vatAmount")]
		[JsonPropertyName("vatAmount")]
		public int VatAmount { get; set; }

		///
		/// Summary:
		/// VAT percentage, for example 2500.
		///
		[DataMember(Name = "vatPercent100")]
		[JsonPropertyName("vatPercent100")]
		public int VatPercent100 { get; set; }
	}
}
