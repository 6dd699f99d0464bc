/*
 * Android push notification service contract that adds creating the app's notification channels.
 */
using Android.Content;

using PELVARA.App.Portable;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Business.PushNotifications
{
    public interface IAndroidPushNotificationService : IPushNotificationService
    {
        void CreateChannels();
    }
}
