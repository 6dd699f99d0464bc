/*
 * Puts the current activity's NFC adapter into NFC-A reader mode with no callback, and reports any
 * failure to analytics instead of throwing.
 */
using System;
using Android.Content;
using Android.Nfc;
using Android.OS;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Utilities
{
    public static class NFCDisabler
    {
        public static void DisableNFC()
        {
            try
            {
                // Without NFC hardware the adapter is null, and the resulting exception is caught
                // and logged.
                var adapter = NfcAdapter.GetDefaultAdapter(Platform.CurrentActivity);
                adapter.EnableReaderMode(Platform.CurrentActivity, null, NfcReaderFlags.NfcA, null);
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(typeof(NFCDisabler), "Something went wrong while disabling NFC",e);
            }
        }
    }
}
