// Stand-in for the Android platform part of MAUI Essentials that PELVARA.App.Droid calls: Platform (current activity, app context, Init, permission results) and DeviceInfo.
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>
    /// Essentials' view of the Android app: the device's current activity and the app context.
    /// </summary>
    public static class Platform
    {
        public static Activity? CurrentActivity => Android.Stub.Device.CurrentActivity;

        public static Context AppContext => Android.App.Application.Context;

        public static void Init(Application application)
        {
        }

        public static void Init(Activity activity, Android.OS.Bundle? bundle)
        {
        }

        /// <summary>
        /// Permission requests are answered at once here, so there is nothing pending to complete.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException()
        {
        }

        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }
}

namespace Microsoft.Maui.Devices
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public bool Equals(DevicePlatform other) => _name == other._name;

        public override bool Equals(object? obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _name?.GetHashCode() ?? 0;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);

        public override string ToString() => _name ?? string.Empty;
    }

    /// <summary>
    /// The device: model and OS version from Android.OS.Build.
    /// </summary>
    public static class DeviceInfo
    {
        public static string Model => Android.OS.Build.Model;

        public static string Manufacturer => Android.OS.Build.Manufacturer;

        public static DevicePlatform Platform => DevicePlatform.Android;

        public static string VersionString => Android.OS.Build.VERSION.Release;
    }
}
