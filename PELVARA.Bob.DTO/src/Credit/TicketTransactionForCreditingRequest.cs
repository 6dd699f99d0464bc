/*
 * Request for crediting data, carrying only a ticket purchase identifier.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Credit
{
	[DataContract]
	public class TicketTransactionForCreditingRequest
	{
		[Identifier]
		[DataMember(Name = "ticketPurchaseId")]
		[JsonPropertyName("ticketPurchaseId")]
		public int TicketPurchaseId { get; set; }

	}
}
