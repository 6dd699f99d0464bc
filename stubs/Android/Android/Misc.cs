// Stand-in for Android.Net, Android.Animation, Android.Nfc, Android.Provider, Android.Views.Animations and Android.Webkit: URIs, layout transitions, NFC reader mode, contacts and settings, and a web view that keeps the pages it is sent to.
using Android.Content;
using Android.Stub;
using Android.Views;

namespace Android.Net
{
    /// <summary>
    /// A URI with Android's accessors.
    /// </summary>
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string? uriString) => new Uri(uriString ?? string.Empty);

        public string? Scheme
        {
            get
            {
                var colon = _text.IndexOf(':');
                return colon > 0 ? _text.Substring(0, colon) : null;
            }
        }

        private System.Uri? Absolute => System.Uri.TryCreate(_text, UriKind.Absolute, out var uri) ? uri : null;

        public string? Host => Absolute?.Host is { Length: > 0 } host ? host : null;

        public string? Path => Absolute?.AbsolutePath;

        public string? Query => Absolute?.Query.TrimStart('?') is { Length: > 0 } query ? query : null;

        public bool IsHierarchical => Scheme == null || _text.IndexOf(':') + 1 < _text.Length && _text[_text.IndexOf(':') + 1] == '/';

        public string? LastPathSegment => Path?.Split('/', StringSplitOptions.RemoveEmptyEntries).LastOrDefault();

        /// <summary>
        /// Android throws UnsupportedOperationException for a URI that is not hierarchical. This
        /// stub searches the query whatever form the URI has.
        /// </summary>
        public string? GetQueryParameter(string key)
        {
            foreach (var pair in (Query ?? string.Empty).Split('&'))
            {
                var eq = pair.IndexOf('=');
                var name = System.Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                if (name == key)
                {
                    return eq < 0 ? string.Empty : System.Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
            }

            return null;
        }

        public override string ToString() => _text;
    }

    /// <summary>
    /// A parsed mailto: link.
    /// </summary>
    public class MailTo : Java.Lang.Object
    {
        private MailTo()
        {
        }

        public string? To { get; private set; }

        public string? Cc { get; private set; }

        public string? Subject { get; private set; }

        public string? Body { get; private set; }

        public static bool IsMailTo(string? url) => url != null && url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase);

        public static MailTo Parse(string url)
        {
            if (!IsMailTo(url)) throw new ParseException("Not a mailto scheme");
            var rest = url.Substring(7);
            var q = rest.IndexOf('?');
            var mail = new MailTo { To = System.Uri.UnescapeDataString(q < 0 ? rest : rest.Substring(0, q)) };
            if (q >= 0)
            {
                var uri = Uri.Parse("mailto://x/?" + rest.Substring(q + 1));
                mail.Cc = uri.GetQueryParameter("cc");
                mail.Subject = uri.GetQueryParameter("subject");
                mail.Body = uri.GetQueryParameter("body");
            }

            return mail;
        }
    }

    public class ParseException : Java.Lang.RuntimeException
    {
        public ParseException(string message) : base(message)
        {
        }
    }
}

namespace Android.Animation
{
    public enum LayoutTransitionType
    {
        ChangeAppearing = 0,
        ChangeDisappearing = 1,
        Appearing = 2,
        Disappearing = 3,
        Changing = 4,
    }

    /// <summary>
    /// Layout-change animations: the enabled types are kept; changes show at once.
    /// </summary>
    public class LayoutTransition : Java.Lang.Object
    {
        public HashSet<LayoutTransitionType> Enabled { get; } = new HashSet<LayoutTransitionType>();

        public void EnableTransitionType(LayoutTransitionType transitionType) => Enabled.Add(transitionType);
    }

    /// <summary>
    /// Animates a view property; the end value is set when the animation starts and the end
    /// listeners run on the UI thread.
    /// </summary>
    public class ObjectAnimator : Java.Lang.Object
    {
        private readonly View? _target;
        private readonly string _property;
        private readonly float[] _values;

        private ObjectAnimator(Java.Lang.Object? target, string property, float[] values)
        {
            _target = target as View;
            _property = property;
            _values = values;
        }

        public event EventHandler? AnimationEnd;

        public static ObjectAnimator OfFloat(Java.Lang.Object? target, string propertyName, params float[] values) => new ObjectAnimator(target, propertyName, values);

        /// <summary>
        /// The duration is ignored: Start sets the last value at once instead of animating over
        /// time.
        /// </summary>
        public ObjectAnimator SetDuration(long duration) => this;

        public void Start()
        {
            if (_target != null && _values.Length > 0)
            {
                var last = _values[^1];
                // Only alpha, translationY and translationX are applied. Android's animator sets
                // any float property its target has a setter for, but here any other name leaves
                // the view as it is.
                switch (_property)
                {
                    case "alpha": _target.Alpha = last; break;
                    case "translationY": _target.TranslationY = last; break;
                    case "translationX": _target.TranslationX = last; break;
                }
            }

            Android.OS.Looper.MainLooper.Enqueue(() => AnimationEnd?.Invoke(this, EventArgs.Empty), 0, null);
        }
    }
}

namespace Android.Views.Animations
{
    public class AccelerateDecelerateInterpolator : Java.Lang.Object
    {
        public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0) + 0.5f;
    }
}

namespace Android.Nfc
{
    [Flags]
    public enum NfcReaderFlags
    {
        NfcA = 1,
        NfcB = 2,
        SkipNdefCheck = 128,
        NoPlatformSounds = 256,
    }

    /// <summary>
    /// The device has no NFC reader: there is no default adapter.
    /// </summary>
    public sealed class NfcAdapter : Java.Lang.Object
    {
        private NfcAdapter()
        {
        }

        public static NfcAdapter? GetDefaultAdapter(Context? context) => null;

        /// <summary>
        /// Does nothing, unlike Android, which switches the adapter to reader mode;
        /// GetDefaultAdapter never returns an instance here anyway.
        /// </summary>
        public void EnableReaderMode(Android.App.Activity? activity, IReaderCallback? callback, NfcReaderFlags flags, Android.OS.Bundle? extras)
        {
        }

        public interface IReaderCallback
        {
        }
    }
}

namespace Android.Provider
{
    public static class ContactsContract
    {
        public static class CommonDataKinds
        {
            public static class Phone
            {
                public const string Number = "data1";

                public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.contacts/data/phones");
            }
        }
    }

    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The device's id, fixed for one data folder.
            /// </summary>
            public static string? GetString(ContentResolver? resolver, string name)
            {
                // Instead of asking the system, this stub makes a random 16-hex-digit id and keeps
                // it in the app's own shared preferences under device_settings.
                if (name != AndroidId) return null;
                var prefs = Android.App.Application.Context.GetSharedPreferences("device_settings", FileCreationMode.Private);
                var id = prefs.GetString(AndroidId, null);
                if (id == null)
                {
                    id = Guid.NewGuid().ToString("N").Substring(0, 16);
                    prefs.Edit().PutString(AndroidId, id).Commit();
                }

                return id;
            }
        }

        public static class System
        {
            /// <summary>
            /// System settings; the screen brightness is half of 255.
            /// </summary>
            public static int GetInt(ContentResolver? resolver, string name) => name == "screen_brightness" ? 128 : throw new SettingNotFoundException(name);
        }

        public class SettingNotFoundException : Java.Lang.Exception
        {
            public SettingNotFoundException(string name) : base(name)
            {
            }
        }
    }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri? Url { get; }

        bool IsForMainFrame { get; }
    }

    public interface IDownloadListener
    {
        void OnDownloadStart(string? url, string? userAgent, string? contentDisposition, string? mimetype, long contentLength);
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public bool DatabaseEnabled { get; set; }

        public string? DatabasePath { get; set; }
    }

    /// <summary>
    /// Receives the web view's page events; by default a link loads in the view.
    /// </summary>
    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView? view, IWebResourceRequest? request) => ShouldOverrideUrlLoading(view, request?.Url?.ToString());

        public virtual bool ShouldOverrideUrlLoading(WebView? view, string? url) => false;

        public virtual void OnPageStarted(WebView? view, string? url, Android.Graphics.Bitmap? favicon)
        {
        }

        public virtual void OnPageCommitVisible(WebView? view, string? url)
        {
        }

        public virtual void OnPageFinished(WebView? view, string? url)
        {
        }
    }

    /// <summary>
    /// A web view: there is no browser engine, so a page load is kept as output and runs the
    /// client's page events; the host follows links with <see cref="Navigate"/>.
    /// </summary>
    public class WebView : Android.Widget.FrameLayout
    {
        private WebViewClient _client = new WebViewClient();

        public WebView(Context? context) : base(context)
        {
        }

        public WebView(Context? context, Android.Util.IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public WebView(Context? context, Android.Util.IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string? Url { get; private set; }

        public IDownloadListener? DownloadListener { get; private set; }

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void SetDownloadListener(IDownloadListener? listener) => DownloadListener = listener;

        public void LoadUrl(string url)
        {
            Url = url;
            // No page is fetched and no error events are ever raised; the three page events are
            // queued together, and a later LoadUrl before they run suppresses them.
            Device.Output("web", url);
            Android.OS.Looper.MainLooper.Enqueue(() =>
            {
                if (Url != url) return;
                _client.OnPageStarted(this, url, null);
                _client.OnPageCommitVisible(this, url);
                _client.OnPageFinished(this, url);
            }, 0, this);
        }

        /// <summary>
        /// Follows a link or redirect in the page, as the page would: the client may take it,
        /// else it loads here.
        /// </summary>
        public void Navigate(string url)
        {
            if (!_client.ShouldOverrideUrlLoading(this, new Request(Android.Net.Uri.Parse(url))))
            {
                LoadUrl(url);
            }
        }

        internal override string Describe() => Url == null ? string.Empty : "url=" + Url;

        private sealed class Request : Java.Lang.Object, IWebResourceRequest
        {
            public Request(Android.Net.Uri url)
            {
                Url = url;
            }

            public Android.Net.Uri? Url { get; }

            public bool IsForMainFrame => true;
        }
    }
}
