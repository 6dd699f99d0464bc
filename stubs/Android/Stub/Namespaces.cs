// Stand-in for binding namespaces the app imports with `using` but takes no type from: one internal marker type each, so the namespace exists.
namespace Java.IO { internal static class NamespaceMarker { } }
namespace Java.Net { internal static class NamespaceMarker { } }
namespace Android.OS.Storage { internal static class NamespaceMarker { } }
namespace Android.Systems { internal static class NamespaceMarker { } }
namespace Android.Hardware.Biometrics { internal static class NamespaceMarker { } }
namespace Android.Text.Method { internal static class NamespaceMarker { } }
namespace Xamarin.Android.Net { internal static class NamespaceMarker { } }
namespace Xamarin.Google.Android.Material.TextField { internal static class NamespaceMarker { } }
namespace AndroidX.Core.Content.Resources { internal static class NamespaceMarker { } }
namespace AndroidX.Core.Graphics { internal static class NamespaceMarker { } }
namespace AndroidX.Core.Graphics.Drawable { internal static class NamespaceMarker { } }
namespace AndroidX.Lifecycle { internal static class NamespaceMarker { } }

namespace Android.Telephony
{
    /// <summary>
    /// Imported with `using static`; the app takes nothing from it.
    /// </summary>
    public static class CarrierConfigManager
    {
    }
}
