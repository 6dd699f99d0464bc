/*
 * Builds an activity PendingIntent on the application context from an intent and request code.
 * UpdateCurrent makes an existing matching PendingIntent take the new intent's extras.
 */
using AndroidX.Activity;
using AndroidX.AppCompat.App;
using Android.Content;
using Android.OS;
using Android.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;

namespace PELVARA.App.Droid.Utilities
{
    public static class PendingIntentFactory
    {
        public static PendingIntent CreatePendingIntent(Intent intent, int requestCode)
        {
            // PendingIntents attached to actions with remote inputs must be mutable
            PendingIntent resultPendingIntent;
            // From API level S a mutability flag is required, so Mutable is added there. Older
            // levels accept the flags without it.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
            {
                resultPendingIntent = PendingIntent.GetActivity(global::Android.App.Application.Context, requestCode, intent, PendingIntentFlags.Mutable | PendingIntentFlags.UpdateCurrent);
            }
            else
            {
                resultPendingIntent = PendingIntent.GetActivity(global::Android.App.Application.Context, requestCode, intent, PendingIntentFlags.UpdateCurrent);
            }

            return resultPendingIntent;
        }
    }
}
