/*
 * Takes incoming NotificationMessage objects and exposes parameterless events for travel fund,
 * ticket, disturbance, service information and user sync and for clicks, so subscribers get no
 * payload.
 */
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Helpers;

public interface INotificationHelper
{
    void OnMessageReceived(NotificationMessage message);
    event EventHandler TravelFundSyncEventHandler;
    event EventHandler TicketsSyncEventHandler;
    event EventHandler DisturbanceInfoSyncEventHandler;
    event EventHandler ServiceInformationEventHandler;
    event EventHandler UserSyncEventHandler;
    event EventHandler NotificationClickEventHandler;
    void DisturbanceNotificationClick();
}
