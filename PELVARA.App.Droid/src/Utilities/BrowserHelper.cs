/*
 * Opens a URL in whichever app handles ACTION_VIEW for it, launching from the current MAUI
 * activity. A null current activity throws, and Android throws ActivityNotFoundException when no
 * app can handle the URI.
 */
using Android.Content;
using Android.Net;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Utilities;

[RequiresUnreferencedCode("This method is not AOT-safe due to dynamic type usage.")]
public class BrowserHelper
{
    [RequiresUnreferencedCode("This method is not AOT-safe due to dynamic type usage.")]
    public static void OpenLinkInExternalBrowser(string url)
    {
        Intent intent = new(Intent.ActionView);
        intent.SetData(global::Android.Net.Uri.Parse(url));
        Platform.CurrentActivity!.StartActivity(intent);
    }
}
