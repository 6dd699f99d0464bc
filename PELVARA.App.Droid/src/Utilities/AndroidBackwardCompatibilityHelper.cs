/*
 * Wraps Android APIs whose form changed across OS levels, picking the call by the runtime API
 * level so callers need no version checks. GetVersionCode builds on GetPackageInfo for the app's
 * own package.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace PELVARA.App.Droid.Utilities;

public static class AndroidBackwardCompatibilityHelper
{
    public static PendingIntent? CreatePendingIntent(Intent intent, int requestCode)
    {
        PendingIntent? pendingIntent;
        // From API 31 a PendingIntent must declare its mutability, so Mutable is added there.
        // UpdateCurrent makes a matching existing PendingIntent take this intent's extras.
        if (OperatingSystem.IsAndroidVersionAtLeast(31))
        {
            pendingIntent = PendingIntent.GetActivity(global::Android.App.Application.Context, requestCode, intent, PendingIntentFlags.Mutable | PendingIntentFlags.UpdateCurrent);
        }
        else
        {
            pendingIntent = PendingIntent.GetActivity(global::Android.App.Application.Context, requestCode, intent, PendingIntentFlags.UpdateCurrent);
        }

        return pendingIntent;
    }

    public static int GetVersionCode(int flags = 0)
    {
#pragma warning disable CA1422
        var packageInfo = GetPackageInfo(global::Android.App.Application.Context.PackageName!, flags);
        int versionCode;
        if (OperatingSystem.IsAndroidVersionAtLeast((int)VersionCodes.P))
        {
            // LongVersionCode holds the versionCode in its lower 32 bits, and the int cast keeps
            // those bits.
            versionCode = (int)packageInfo!.LongVersionCode;
        }
        else
        {
            versionCode = packageInfo!.VersionCode;
        }

        return versionCode;
#pragma warning restore CA1422
    }

    public static PackageInfo? GetPackageInfo(string packageName, int flags = 0)
    {
        if (OperatingSystem.IsAndroidVersionAtLeast(33))
        {
            return global::Android.App.Application.Context.PackageManager?.GetPackageInfo(packageName, PackageManager.PackageInfoFlags.Of(flags));
        }
#pragma warning disable CA1416, CA1422
        return global::Android.App.Application.Context.PackageManager?.GetPackageInfo(packageName, 0);
#pragma warning restore CA1416, CA1422
    }
}
