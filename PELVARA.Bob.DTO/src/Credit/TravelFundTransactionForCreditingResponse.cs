/*
 * Wraps one TravelFundTransactionForCrediting under the name travelFundTransaction; the property
 * may be null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Credit
{
	[DataContract]
	public class TravelFundTransactionForCreditingResponse
	{
		[DataMember(Name = "travelFundTransaction")]
		[JsonPropertyName("travelFundTransaction")]
		public TravelFundTransactionForCrediting TravelFundTransaction { get; set; }
	}
}
