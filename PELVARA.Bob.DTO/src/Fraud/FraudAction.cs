/*
 * Fraud actions with implicit values 0 to 5, matching TicketEventActionStatus member for member.
 */
namespace PELVARA.Bob.DTO.Fraud
{
    public enum FraudAction
    {
        Suspected = 0,
        Deferred,
        TicketBlacklisted,
        CustomerBlacklisted,
        TicketWhitelisted,
        CustomerWhitelisted
    }
}
