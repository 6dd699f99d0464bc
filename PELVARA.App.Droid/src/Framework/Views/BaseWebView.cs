/*
 * A WebView subclass whose constructors all chain to the three-argument one, which makes the view
 * focusable, including in touch mode, and enables JavaScript.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Webkit;

namespace PELVARA.App.Droid.Framework.Views
{
    public class BaseWebView : WebView
    {
        /// <summary>
        /// Passes null attributes, then style 0, so this construction path also gets that setup.
        /// </summary>
        public BaseWebView(Context context) : this(context, null)
        {

        }

        public BaseWebView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {

        }

        public BaseWebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Settings.JavaScriptEnabled = true;
        }
    }
}
