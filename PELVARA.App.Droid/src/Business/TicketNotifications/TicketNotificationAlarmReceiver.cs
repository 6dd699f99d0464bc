/*
 * Handles each broadcast by starting a refresh of the ticket notifications without awaiting it, so
 * OnReceive returns at once.
 */
using PELVARA.App.Portable.Extensions;
using Android.Content;

namespace PELVARA.App.Droid.Business.TicketNotifications
{
    [BroadcastReceiver]
    public class TicketNotificationAlarmReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context ctx, Intent intent)
        {
            TicketNotificationFactory.UpdateTicketNotificationsAsync().FireAndForgetSafeAsync(typeof(TicketNotificationAlarmReceiver));
        }
    }
}
