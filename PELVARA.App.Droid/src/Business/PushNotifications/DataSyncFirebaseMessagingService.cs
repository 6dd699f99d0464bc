/*
 * Receives Firebase Cloud Messaging events. A new token is passed on to the remote notification
 * registration, and each incoming data message is turned into a NotificationMessage. Plain
 * messages are shown as a local notification. Deviation messages trigger a fetch of watched
 * deviations, which refreshes the disturbance notification. The message is then handed to
 * NotificationHelper.
 */
using Android.App;
using Android.Util;
using Firebase.Messaging;
using System;
using System.Collections.Generic;
using PELVARA.Api.DTO.Notification;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;
using PELVARA.App.Droid.Extensions;

namespace PELVARA.App.Droid.Business.PushNotifications
{
    [Service(Exported = true)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class DataSyncFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "FirebaseMessagingService";
        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            Log.Debug(TAG, "New token: " + token);
            SendRegistrationToServer(token);
        }

        // This is async void, so OnNewToken returns before registration finishes and nothing
        // awaits its outcome.
        private async void SendRegistrationToServer(string token)
        {
            await RemoteNotificationService.Instance.CreateOrUpdateRegistration(token);
        }

        public override async void OnMessageReceived(RemoteMessage data)
        {
            if (data != null)
            {
                // Messages without a type key are dropped before anything is shown or forwarded.
                if (!data.Data.ContainsKey("type")) return;

                var notificationType = data.Data["type"];
                var message = new NotificationMessage(notificationType);

                // Text is shown only when the type counts as a message and a message key is
                // present, and always at the silent level.
                if (message.IsMessage && data.Data.ContainsKey("message"))
                {
                    message.Message = data.Data["message"];
                    IPushNotificationService notificationService = PushNotificationService.Instance;
                    notificationService.CreateNotification(Strings.titleNotificationMessage, message.Message, PELVARA.App.Portable.Utilities.NotificationLevel.Silent);
                }

                if (message.NotificationType == NotificationType.Deviation)
                {
                    try
                    {
                        IList<Deviation> dists = await DeviationHelper.Instance.GetDeviationsMatchingWatchers();
                        PushNotificationService.Instance.UpdateDisturbanceNotification(dists);
                    } catch (Exception ex)
                    {
                        // The failure is reported as non-fatal and swallowed, so the message still
                        // reaches NotificationHelper below.
                        AnalyticsHelper.Instance.SendException(typeof(DataSyncFirebaseMessagingService), "Unknown error occured when retrieving deviations", 
                            ex, isFatal: false, extraInfo: "OnMessageReceived");
                    }
                }
                NotificationHelper.Instance.OnMessageReceived(message);
            }
        }
    }
}
