/*
 * Marks a type as carrying a settable integer ticket purchase id.
 */
namespace PELVARA.Bob.DTO.ActivityLogging
{
    public interface IWithTicketPurchaseId
    {
        int TicketPurchaseId { get; set; }
    }
}
