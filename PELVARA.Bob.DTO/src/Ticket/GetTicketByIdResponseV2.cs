/*
 * Returns one ticket as a TicketTransaction, which carries payment and customer details.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
	[DataContract]
    public class GetTicketByIdResponseV2
	{
        [DataMember(Name = "ticketTransaction")]
        public TicketTransaction TicketTransaction { get; set; }
	}
}
