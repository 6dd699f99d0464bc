/*
 * Marks a type as carrying a settable correlation id string.
 */
namespace PELVARA.Bob.DTO.Ticket
{
    public interface IWithCorrelationId
    {
        string CorrelationId { get; set; }
    }
}
