/*
 * Rebuilds the ticket notifications from the stored unused tickets. Each ticket whose activation
 * is active gets its own low-priority notification under its ticket id, timed to expire with its
 * remaining validity. With two or more such tickets an inbox group summary is posted as well;
 * otherwise the summary is cancelled. One broadcast alarm to TicketNotificationAlarmReceiver is
 * then set for when the shortest active validity runs out. With no active tickets, it is set for
 * the earliest start of a ticket still to be activated. UpdateTicketNotificationsAsync is the only
 * public entry point.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Utilities;
using static PELVARA.App.Portable.Constants;
using Android.Net;
using Android.Provider;
using Java.Lang;
using static Android.App.TaskStackBuilder;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Business.TicketNotifications
{
    public static class TicketNotificationFactory
    {
        public static async Task UpdateTicketNotificationsAsync()
        {
            // On API 26 and later the ticket channel must exist before notifications posted on it
            // can show.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.O) {
                SetupNotifChannel();
            }
            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;

            var tickets = new List<BellaTicket>();
            try
            {
                tickets = await BellaTicketHelper.Instance.GetUnusedTicketsFromStorageAsync();
            }
            catch (System.Exception e)
            {
                AnalyticsHelper.Instance.SendException(typeof(TicketNotificationFactory), "Error occured when getting tickets from storage", e,
                    isFatal: true, extraInfo: "UpdateTicketNotificationsAsync");
                // A storage failure is reported as fatal and ends the update, leaving existing
                // notifications and alarms as they are.
                return;
            }

            // Active tickets get notifications now, while unactivated single-activation tickets
            // only matter for choosing the next refresh time.
            var activeTickets = tickets.Where(t => t.ActivationIsActive).ToList();
            var willActivate = tickets.Where(t => t.IsUnactivatedSingleActivationTicket).ToList();

            long mostCurrentWhen = 0; // Because we can't depend on "OnGoing" for notification to not be cleared when refresh is PerDevice
            long longestDuration = 0; // Should be used for summary duration instead of notification.TimeoutAfter 
            var ticketTitles = new List<string>();

            //Show notifications for active tickets
            foreach (BellaTicket ticket in activeTickets)
            {
                // Expresses the ticket's start in device epoch milliseconds. The time elapsed
                // since StartOfValidity is measured on the adjusted clock and subtracted from the
                // device clock, e.g. 10 minutes elapsed gives device now minus 600000.
                var when = (long)(JavaSystem.CurrentTimeMillis() - (TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted - ticket.StartOfValidity.Value).TotalMilliseconds);

                // CurrentValidity is treated as seconds here, as with AddSeconds below, so 1800 s
                // becomes a timeout of 1800000 ms.
                var duration = (long)(ticket.CurrentValidity() * 1000);
                var notification = BuildTicketNotification(ticket, when, duration);
                // The ticket id doubles as the notification id, so refreshing a ticket replaces
                // its earlier notification.
                notificationManager.Notify(ticket.Id, notification);

                ticketTitles.Add(ticket.NotificationTitle() + " " + ticket.NotificationText());

                if (mostCurrentWhen < when)
                {
                    mostCurrentWhen = when;
                }
                if (longestDuration < duration)
                {
                    longestDuration = duration;
                }
            }

            if (ticketTitles.Count > 1) // Only create group notification when multiple active tickets
            {
                var summaryNotification = BuildSummaryNotification(ticketTitles, mostCurrentWhen, longestDuration);
                notificationManager.Notify(Constants.Instance.NotificationIdTicketSummary, summaryNotification);
            }
            else
            {
                // With zero or one active ticket the summary id is cancelled, which removes any
                // summary left from an earlier run.
                notificationManager.Cancel(Constants.Instance.NotificationIdTicketSummary);
            }

            if (activeTickets.Any())
            {
                // The next refresh comes when the first active ticket runs out, e.g. validities of
                // 300 s and 1200 s give a refresh 300 s from now.
                var refreshInSec = activeTickets.Min(a => a.CurrentValidity());
                var refreshOn = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.AddSeconds(refreshInSec);
                SetRefreshAlarm(refreshOn);
            }
            else if (willActivate.Min(a => a.StartOfValidity) is DateTime refreshOn)
            {
                // Only tickets with a start time count (Min skips nulls); with none, no refresh alarm is set.
                SetRefreshAlarm(refreshOn);
            }
        }

        private static Notification BuildTicketNotification(BellaTicket ticket, long when, long timeoutAfter)
        {
            // From Lollipop on, the icon follows the ticket's product category; older versions use
            // the one generic icon.
            var smallIconResourceId = (int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Lollipop ? ticket.ProductCategory.ToNotificationIconResource() : Resource.Drawable.ic_bussalertslim_lollipop;

            // When is set but not displayed, and the timeout is the ticket's remaining validity,
            // so the notification goes away when the ticket expires.
            var builder = new NotificationCompat.Builder(Application.Context, Constants.Instance.NotificationTicketChannelId)
                .SetSmallIcon(smallIconResourceId)
                .SetContentTitle(ticket.NotificationTitle())
                .SetContentText(ticket.NotificationText())
                .SetGroup(Constants.Instance.NotificationTicketChannelId)
                .SetPriority(NotificationCompat.PriorityLow)
                .SetWhen(when)
                .SetShowWhen(false)
                .SetTimeoutAfter(timeoutAfter);

            var intent = new Intent(Application.Context, typeof(Activities.MainActivity));
            intent.PutExtra(Constants.Instance.TicketIdKey, ticket.Id);
            // SingleTop with ClearTop reuses a running MainActivity at the top of the task instead
            // of stacking a new one.
            intent.SetFlags(ActivityFlags.SingleTop |
                            ActivityFlags.ClearTop);
            // Passing the ticket id keeps each ticket's pending intent separate, since intents
            // that differ only in their extras would otherwise match.
            var tPendingIntent = PendingIntentFactory.CreatePendingIntent(intent, ticket.Id);
            builder.SetContentIntent(tPendingIntent);

            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.O)
            {
                // Secret visibility keeps these notifications off the lock screen.
                builder.SetVisibility(NotificationCompat.VisibilitySecret);
            }

            return builder.Build();
        }

        /// <summary>
        /// Inbox summary for the group; its id and request code are NotificationIdTicketSummary, kept
        /// apart from the ticket ids.
        /// </summary>
        private static Notification BuildSummaryNotification(List<string> ticketTitles, long when, long timeoutAfter)
        {
            var inboxStyle = new NotificationCompat.InboxStyle()
                .SetBigContentTitle(Strings.notificationTicketSummaryTitle)
                .SetSummaryText(string.Format(Strings.notificationTicketSummaryText, ticketTitles.Count));
            
            foreach (string title in ticketTitles)
            {
                inboxStyle.AddLine(title);
            }

            var smallIconResourceId = (int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Lollipop ? Resource.Drawable.ic_bussalerts_lollipop : Resource.Drawable.ic_bussalertslim_lollipop;

            var builder = new NotificationCompat.Builder(Application.Context, Constants.Instance.NotificationTicketChannelId)
                .SetContentTitle(Strings.notificationTicketSummaryTitle)
                .SetSmallIcon(smallIconResourceId)
                .SetStyle(inboxStyle)
                .SetGroup(Constants.Instance.NotificationTicketChannelId)
                .SetGroupSummary(true)
                .SetPriority(NotificationCompat.PriorityLow)
                .SetTimeoutAfter(timeoutAfter);

            var intent = new Intent(Application.Context, typeof(Activities.MainActivity));
            // The summary sends ShowTicketsKey instead of a ticket id, so its launch is not tied
            // to one ticket.
            intent.PutExtra(Constants.Instance.ShowTicketsKey, true);
            intent.SetFlags(ActivityFlags.SingleTop |
                            ActivityFlags.ClearTop);
            var tPendingIntent = PendingIntentFactory.CreatePendingIntent(intent, Constants.Instance.NotificationIdTicketSummary);
            builder.SetContentIntent(tPendingIntent);

            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.O)
            {
                builder.SetVisibility(NotificationCompat.VisibilitySecret);
            }

            return builder.Build();
        }

        private static void SetRefreshAlarm(DateTime refreshOn)
        {
            // Converts the adjusted-clock target into device epoch time, since AlarmManager uses
            // the device clock. The result is device now plus the remaining span, e.g. 45 s ahead
            // gives device now plus 45000.
            var timeInMilliseconds = JavaSystem.CurrentTimeMillis() + (long)(refreshOn - TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted).TotalMilliseconds;

            var alarmManager = Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            var intent = new Intent(Application.Context, typeof(TicketNotificationAlarmReceiver));
            // Request code 0 and the same intent every time give the same PendingIntent, so each
            // Set replaces the previous refresh alarm.
            var tPendingIntent = PendingIntent.GetBroadcast(Application.Context, 0, intent, PendingIntentFlags.Mutable);
            // Rtc does not wake the device; if the time passes while it sleeps, the alarm is
            // delivered when it next wakes.
            alarmManager.Set(AlarmType.Rtc, timeInMilliseconds, tPendingIntent);
        }

        private static void SetupNotifChannel()
        {
            // Low importance matches the low priority that ticket notifications use on older
            // versions.
            var channel = new NotificationChannel(
                    Constants.Instance.NotificationTicketChannelId,
                    Strings.notificationTicketChannelName,
                    NotificationImportance.Low
                );

            channel.Description = Strings.notificationTicketChannelDescription;

            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
