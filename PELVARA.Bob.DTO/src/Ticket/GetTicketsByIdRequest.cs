/*
 * Selects tickets by two lists: string ticket ids and integer order ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
	[DataContract]
	public class GetTicketsByIdRequest
	{
        [DataMember(Name = "ticketIds")]
        public IList<string> TicketIds { get; set; }
        
        [DataMember(Name = "orderIds")]
        public IList<int> OrderIds { get; set; }
	}
}
