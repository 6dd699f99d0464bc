/*
 * Forwards push messages to their listeners. OnMessageReceived maps a message's type to one of
 * five sync events, and the content helpers subscribed to those events request their own sync. A
 * tapped disturbance notification is raised separately through NotificationClickEventHandler.
 */
using PELVARA.Api.DTO.Notification;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// Turns received push messages into sync events, one per content area; the helpers that own the
/// content listen and request their sync.
/// </summary>
public class NotificationHelper : INotificationHelper
{
    private static NotificationHelper _instance;
    public static NotificationHelper Instance
    {
        get { return _instance ?? (_instance = new NotificationHelper()); }
    }

    /// <summary>
    /// Every event starts with an empty handler, so invoking it works even before anyone has
    /// subscribed.
    /// </summary>
    public event EventHandler TravelFundSyncEventHandler = delegate { };
    public event EventHandler TicketsSyncEventHandler = delegate { };
    public event EventHandler DisturbanceInfoSyncEventHandler = delegate { };
    public event EventHandler ServiceInformationEventHandler = delegate { };
    public event EventHandler UserSyncEventHandler = delegate { };
    public event EventHandler NotificationClickEventHandler = delegate { };

    private NotificationHelper()
    {
    }

    /// <summary>
    /// A text message carries no sync; the platform shows it.
    /// </summary>
    public void OnMessageReceived(NotificationMessage message)
    {
        // A type outside these five cases, such as a plain text message, falls through the switch
        // and raises no event.
        switch (message.NotificationType)
        {
            case NotificationType.SyncTravelFund:
                TravelFundSyncEventHandler?.Invoke(this, EventArgs.Empty);
                break;
            case NotificationType.SyncTickets:
                TicketsSyncEventHandler?.Invoke(this, EventArgs.Empty);
                break;
            case NotificationType.SyncDisturbances:
                DisturbanceInfoSyncEventHandler?.Invoke(this, EventArgs.Empty);
                break;
            case NotificationType.SyncServiceInformation:
                ServiceInformationEventHandler?.Invoke(this, EventArgs.Empty);
                break;
            case NotificationType.SyncUser:
                UserSyncEventHandler?.Invoke(this, EventArgs.Empty);
                break;
        }
    }

    /// <summary>
    /// This is not tied to OnMessageReceived; it only tells listeners that a disturbance
    /// notification was tapped.
    /// </summary>
    public void DisturbanceNotificationClick()
    {
        NotificationClickEventHandler?.Invoke(this, EventArgs.Empty);
    }
}
