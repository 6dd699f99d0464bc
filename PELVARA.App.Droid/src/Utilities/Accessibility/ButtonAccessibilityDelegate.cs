/*
 * Makes accessibility services describe the host view as a standard button, by overwriting the
 * class name in its node info after the base setup has run.
 */
using Android.Views;
using Android.Views.Accessibility;

namespace PELVARA.App.Droid.Utilities.Accessibility;

public class ButtonAccessibilityDelegate : View.AccessibilityDelegate
{
    public override void OnInitializeAccessibilityNodeInfo(View? host, AccessibilityNodeInfo? info)
    {
        base.OnInitializeAccessibilityNodeInfo(host, info);
        info!.ClassName = Java.Lang.Class.FromType(typeof(global::Android.Widget.Button)).Name;
    }
}
