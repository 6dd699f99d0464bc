/*
 * Starts App Center with the Android secret from the shared constants, turning on analytics and
 * crash reporting; the Configured check means a repeated call does not start it twice.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.IO;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using PELVARA.App.Portable;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Microsoft.AppCenter;

namespace PELVARA.App.Droid.Utilities
{
    public static class AppCenterHelper
    {
        public static void InitAppCenter()
        {
            if (!AppCenter.Configured)
            {
                AppCenter.Start(Constants.Instance.AppCenterSecretAndroid, typeof(Analytics), typeof(Crashes));
            }
        }
    }
}
