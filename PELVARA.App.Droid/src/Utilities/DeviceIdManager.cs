/*
 * Produces a short device identifier from the Android ID and caches it for the process. The ID is
 * parsed as hexadecimal, written as a 64-digit binary string and hashed with SHA-256. The first
 * eight bytes are then encoded as URL-safe Base64.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.Content;
using Android.Telephony;
using AndroidX.AppCompat.App;

namespace PELVARA.App.Droid.Utilities
{
    [Obsolete("Please use tokens instead, unless during phase-out")]
    public class DeviceIdManager
    {
        private static string _deviceId;

        private static string GetAndroidId()
        {
            return Android.Provider.Settings.Secure.GetString(global::Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
        }

        public static string GetDeviceId()
        {
            if (!string.IsNullOrEmpty(_deviceId))
                return _deviceId;

            var deviceId = GetAndroidId();

            // Convert.ToInt64 throws if the ID is not valid hex or exceeds 64 bits.
            string input = Convert.ToString(Convert.ToInt64(deviceId, 16), 2).PadLeft(64, '0');

            SHA256 sha256 = SHA256.Create();
            byte[] hashValue = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));
            var shortHash = hashValue.Take(8).ToArray();
            var base64 = Convert.ToBase64String(shortHash);

            // Eight bytes encode to 12 characters with one '=' pad, so the result has 11
            // characters.
            _deviceId = base64.TrimEnd('=').Replace('+', '-').Replace('/', '_');

            return _deviceId;
        }
    }
}
