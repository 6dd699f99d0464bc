/*
 * Request identifying a crediting transaction by both a fund transaction identifier and a ticket
 * order identifier, the same pair TransactionForCrediting carries.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Credit
{
	[DataContract]
	public class TransactionForCreditingRequest
	{
		[Identifier]
		[DataMember(Name = "fundTransactionId")]
		[JsonPropertyName("fundTransactionId")]
		public int FundTransactionId { get; set; }

		[Identifier]
		[DataMember(Name = "ticketOrderId")]
		[JsonPropertyName("ticketOrderId")]
		public int TicketOrderId { get; set; }


	}
}
