/*
 * Lets code read or replace the Ticket of any implementing response.
 */
namespace PELVARA.Bob.DTO.Ticket
{
	public interface IHasTicket
    {
        Ticket Ticket { get; set; }
    }
}
