/*
 * Subscription states; Unknown is 0, so an unset value reads as Unknown.
 */
namespace PELVARA.Bob.DTO.Subscription
{
    public enum SubscriptionState
    {
        Unknown = 0,
        Active = 1,
        Cancelled = 2,
        Expired = 3,
        PendingExpiry = 4,
        Stopped = 5
    }
}
