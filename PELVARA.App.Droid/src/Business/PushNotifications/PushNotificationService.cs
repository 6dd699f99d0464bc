/*
 * Posts and removes the app's local notifications through the Android NotificationManager, as a
 * lazily created singleton behind IPushNotificationService. CreateNotification shows a single
 * alert under one fixed id. UpdateDisturbanceNotification either shows an inbox-style group
 * summary listing deviation titles or cancels it when none are active. Both use the deviation
 * channel, which is registered again before each post on API 26 and later, and both open
 * MainActivity when tapped.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using AndroidX.Core.App;
using Java.Lang;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using Exception = System.Exception;
using Debug = System.Diagnostics.Debug;
using Android.OS.Storage;
using static PELVARA.App.Portable.Constants;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Droid.Utilities;

using Android.App;
using System;
using PELVARA.App.Portable;
using static Android.Telephony.CarrierConfigManager;
using Android.Content.PM;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Business.PushNotifications
{
    public class PushNotificationService : IPushNotificationService
    {
        private static PushNotificationService _pushNotificationService;

        private PushNotificationService()
        {
        }

        public static IPushNotificationService Instance
        {
            // The instance is created on first access and then reused; the constructor is private,
            // so this is the only way to get one.
            get { return _pushNotificationService ?? (_pushNotificationService = new PushNotificationService()); }
        }

        public void CreateNotification(string title, string message, NotificationLevel type = NotificationLevel.Silent)
        {
            // The manager is fetched per call from the application context, so this works without
            // an activity.
            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            //Only show notifications if enabled
            if (!notificationManager.AreNotificationsEnabled()) return;

            var smallIconResourceId = Resource.Drawable.ic_bussalertslim_lollipop;

            var intent = new Intent(Application.Context, typeof(Activities.MainActivity));
            var tPendingIntent = PendingIntentFactory.CreatePendingIntent(intent, 0);

            // From API 26 on a notification needs a channel to be shown, so the existing channel is used.
            SetupDeviationNotificationChannel();
            var builder = new NotificationCompat.Builder(Application.Context, Constants.Instance.NotificationDeviationChannelId)
                .SetContentTitle(title)
                .SetSmallIcon(smallIconResourceId)
                .SetContentText(message)
                .SetAutoCancel(true)
                .SetPriority(NotificationCompat.PriorityDefault)
                .SetDefaults((int)(NotificationDefaults.Sound | NotificationDefaults.Vibrate))
                .SetContentIntent(tPendingIntent);
            var notification = builder.Build();

            // Every call uses the same id, so a new alert replaces the previous one instead of
            // stacking.
            notificationManager.Notify(Constants.Instance.NotificationIdAlert, notification);
        }

        public void UpdateDisturbanceNotification(IList<Deviation> activeDeviations)
        {
            SetupDeviationNotificationChannel();
            // An empty list cancels the summary instead of showing an empty inbox.
            if (activeDeviations.Any())
            {
                var deviationMessages = activeDeviations.Select(d => d.Title).ToList();
                // The deviation titles are shown as the lines of the inbox.
                CreateDisturbanceNotification(Strings.notificationDeviationTitle, Strings.notificationDeviationText, deviationMessages);
            }
            else
            {
                RemoveDisturbanceNotification();
            }
        }

        private void CreateDisturbanceNotification(string title, string summary, List<string> messages = null)
        {
            // A null list is treated as empty, which gives a summary with a title and summary text
            // but no lines.
            if (messages == null)
                messages = new List<string>();

            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            //Only show notifications if enabled
            if (!notificationManager.AreNotificationsEnabled()) return;

            var smallIconResourceId = Resource.Drawable.ic_bussalertslim_lollipop;

            var intent = new Intent(Application.Context, typeof(Activities.MainActivity));
            // The extra marks the MainActivity launch as coming from the disturbance notification.
            intent.PutExtra("disturbanceNotification", true);
            var tPendingIntent = PendingIntentFactory.CreatePendingIntent(intent, 0);

            var inboxStyle = new NotificationCompat.InboxStyle()
                .SetBigContentTitle(title)
                .SetSummaryText(summary);

            foreach (string msg in messages)
            {
                inboxStyle.AddLine(msg);
            }

            // This notification is the group summary of the group keyed by the channel id, and the
            // titles appear only as its inbox lines.
            var notification = new NotificationCompat.Builder(Application.Context, Constants.Instance.NotificationDeviationChannelId)
                .SetContentTitle(title)
                .SetSmallIcon(smallIconResourceId)
                .SetStyle(inboxStyle)
                .SetGroup(Constants.Instance.NotificationDeviationChannelId)
                .SetGroupSummary(true)
                .SetAutoCancel(true)
                .SetDefaults((int)(NotificationDefaults.Sound | NotificationDefaults.Vibrate))
                .SetPriority(NotificationCompat.PriorityDefault)
                .SetContentIntent(tPendingIntent)
                .Build();

            // Posting under the fixed summary id replaces any earlier deviation summary, and
            // RemoveDisturbanceNotification cancels that same id.
            notificationManager.Notify(Constants.Instance.NotificationIdDeviationSummary, notification);
        }

        private void RemoveDisturbanceNotification()
        {
            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager.Cancel(Constants.Instance.NotificationIdDeviationSummary);
        }

        private void SetupDeviationNotificationChannel()
        {
            // Channels exist only from API 26 (O); below that, notifications are posted without
            // one and this returns at once.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O) return;
            // Registering an existing channel id again does not create a second channel, so
            // calling this before every post still leaves one deviation channel.
            var channel = new NotificationChannel(
                    Constants.Instance.NotificationDeviationChannelId,
                    Strings.notificationDeviationChannelName,
                    NotificationImportance.Max
                );

            channel.Description = Strings.notificationDeviationChannelDescription;
            channel.EnableLights(true);
            channel.EnableVibration(true);

            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
