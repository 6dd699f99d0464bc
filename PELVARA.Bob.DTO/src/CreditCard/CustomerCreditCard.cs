using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.CreditCard
{
	/// <summary>
	/// Expiry is nullable, so an unknown date is sent as null rather than zero; 202612 means
	/// December 2026.
	/// </summary>
	[DataContract]
	public class CustomerCreditCard
	{
		///
		/// Summary:
		/// Masked PAN string with six starting numbers and four ending numbers in plaintext.
		/// For example 123456*********0000
		///
		[DataMember(Name = "maskedPan")]
		[JsonPropertyName("maskedPan")]
		public string MaskedPan { get; set; }

		///
		/// Summary:
		/// Company issuing card.
		///
		[DataMember(Name = "issuer")]
		[JsonPropertyName("issuer")]
		public string Issuer { get; set; }

		///
		/// Summary:
		/// Expiration date on format yyyymm
		///
		[DataMember(Name = "expiry")]
		[JsonPropertyName("expiry")]
		public int? Expiry { get; set; }

		///
		/// Summary:
		/// Card type.
		///
		[DataMember(Name = "type")]
		[JsonPropertyName("type")]
		public CreditCardType Type { get; set; }
	}
}
