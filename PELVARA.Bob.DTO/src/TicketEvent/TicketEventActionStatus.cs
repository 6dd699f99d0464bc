/*
 * Ticket event actions, implicit values 0 to 5, same members as TicketingEventActionStatus.
 */
namespace PELVARA.Bob.DTO.TicketEvent
{
    public enum TicketEventActionStatus
    {
        Suspected = 0,
        Deferred,
        TicketBlacklisted,
        CustomerBlacklisted,
        TicketWhitelisted,
        CustomerWhitelisted
    }
}
