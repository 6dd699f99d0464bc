/*
 * Wraps one TicketTransactionForCrediting under the name ticketTransaction; the property may be
 * null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Credit
{
	[DataContract]
	public class TicketTransactionForCreditingResponse
	{
		[DataMember(Name = "ticketTransaction")]
		[JsonPropertyName("ticketTransaction")]
		public TicketTransactionForCrediting TicketTransaction { get; set; }
	}
}
