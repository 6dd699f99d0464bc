/*
 * Marks a type as carrying a settable ticket id, held as a string.
 */
namespace PELVARA.Bob.DTO.ActivityLogging
{
    public interface IWithTicketId
    {
        string TicketId { get; set; }
    }
}
