/*
 * Ticketing event actions, implicit values 0 to 5, same members as FraudAction.
 */
namespace PELVARA.Bob.DTO.Fraud
{
    public enum TicketingEventActionStatus
    {
        Suspected = 0,
        Deferred,
        TicketBlacklisted,
        CustomerBlacklisted,
        TicketWhitelisted,
        CustomerWhitelisted
    }
}
