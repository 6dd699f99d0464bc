/*
 * Returns ticket transactions with a Count field that is set apart from the list, so it is not
 * derived from the list's length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.Bob.DTO.Transaction
{
	[DataContract]
	public class GetTicketTransactionsResponse
	{
		[DataMember(Name = "ticketTransactions")]
		public List<TicketTransaction> TicketTransactions { get; set; }
		[DataMember(Name = "count")]
		public int Count { get; set; }
	}
}
