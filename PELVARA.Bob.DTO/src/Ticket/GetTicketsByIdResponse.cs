/*
 * Returns the matching tickets as a list serialized under "tickets".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
	[DataContract]
	public class GetTicketsByIdResponse
	{
        [DataMember (Name = "tickets")]
        public IList<Ticket> Tickets { get; set; }
	}
}
