/*
 * Subscription and order email kinds; only the first has an explicit value, so the rest run 1 to
 * 8.
 */
namespace PELVARA.Bob.DTO.Receipt
{
    public enum SubscriptionEmailType
    {
        SubscriptionStarted = 0,
        SubscriptionStopped,
        SubscriptionExpired,
        SubscriptionCancelled,
        SubscriptionTermsUpdated,
        OrderCompleted,
        OrderFailed,
        OrderScheduled,
        OrderRescheduled
    }
}
