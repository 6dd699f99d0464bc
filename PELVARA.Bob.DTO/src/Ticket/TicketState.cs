/*
 * Ticket states; Unknown is int.MaxValue, far from the small values 0 to 3.
 */
namespace PELVARA.Bob.DTO.Ticket
{
    public enum TicketState
    {
        Alive = 0,
        Credited = 1,
        Unactivated = 2,
        Revoked = 3,
        Unknown = int.MaxValue
    }
}
