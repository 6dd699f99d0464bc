/*
 * Gives a type a settable TicketV2 property named Ticket.
 */
namespace PELVARA.Bob.DTO.Ticket
{
    public interface IHasTicketV2
    {
        TicketV2 Ticket { get; set; }
    }
}
