/*
 * Request for travel fund crediting data, carrying only the fund transaction identifier.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Credit
{
	[DataContract]
	public class TravelFundTransactionForCreditingRequest
	{
		[Identifier]
		[DataMember(Name = "fundTransactionId")]
		[JsonPropertyName("fundTransactionId")]
		public int FundTransactionId { get; set; }
	}
}
