/*
 * Marks a type as carrying a settable integer ticket order id.
 */
namespace PELVARA.Bob.DTO.ActivityLogging
{
    public interface IWithTicketOrderId
    {
        int TicketOrderId { get; set; }
    }
}
