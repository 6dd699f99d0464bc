// Stand-in for Android.Views.View: a view's id, state, layout values, background, listeners and place in the tree.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Stub;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// A view: what the app sets on it is kept and can be read back; a tap from the host runs its
    /// touch listener, then its click listeners.
    /// </summary>
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private ViewTreeObserver? _observer;

        public View(Context? context)
        {
            Context = context ?? Android.App.Application.Context;
        }

        /// <summary>
        /// The attribute set is ignored, unlike Android, which reads the view's attributes here;
        /// inflated views get them later through ApplyLayoutAttributes.
        /// </summary>
        public View(Context? context, IAttributeSet? attrs) : this(context)
        {
        }

        public View(Context? context, IAttributeSet? attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        public View(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : this((Context?)null)
        {
        }

        public Context Context { get; }

        public int Id { get; set; } = NoId;

        public ViewGroup? Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent != null) view = view.Parent;
                return view;
            }
        }

        public Resources Resources => Context.Resources;

        public ViewStates Visibility
        {
            get => _visibility;
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    OnVisibilityChanged(this, value);
                    Device.RequestLayout();
                }
            }
        }

        public virtual bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public bool Selected { get; set; }

        public bool SaveEnabled { get; set; } = true;

        public bool ClipToOutline { get; set; }

        public bool IsFocused { get; private set; }

        public bool HasFocus => IsFocused;

        public bool IsAttachedToWindow => RootView is Android.Stub.DecorView;

        /// <summary>
        /// Set by a bottom-sheet behaviour while its sheet is hidden.
        /// </summary>
        internal bool HiddenByBehavior { get; set; }

        public string? ContentDescription { get; set; }

        public ImportantForAccessibility ImportantForAccessibility { get; set; }

        public int AccessibilityTraversalBefore { get; set; } = NoId;

        public int AccessibilityTraversalAfter { get; set; } = NoId;

        public void SendAccessibilityEvent(Android.Views.Accessibility.EventTypes eventType)
        {
        }

        internal AccessibilityDelegate? AccessibilityDelegateValue { get; private set; }

        public float Alpha { get; set; } = 1f;

        public float Elevation { get; set; }

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public float Rotation { get; set; }

        public Java.Lang.Object? Tag { get; set; }

        public Drawable? Background { get; set; }

        public ColorStateList? BackgroundTintList { get; set; }

        /// <summary>
        /// Starts non-null, unlike Android, where a view has no layout parameters until it is given
        /// some or added to a parent.
        /// </summary>
        public ViewGroup.LayoutParams? LayoutParameters { get; set; } = new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        /// <summary>
        /// The device lays views out on a fixed screen: a view is as wide as the screen and its
        /// height is its layout height when one is set in pixels.
        /// </summary>
        public int Width => Resources.System.DisplayMetrics.WidthPixels;

        /// <summary>
        /// Without a positive pixel height (wrap, match or unset) a view counts as half the screen:
        /// 960 with the default 1920-pixel metrics.
        /// </summary>
        public int Height => LayoutParameters != null && LayoutParameters.Height > 0 ? LayoutParameters.Height : Resources.System.DisplayMetrics.HeightPixels / 2;

        public int Left => 0;

        public int Right => Width;

        public int Top { get; internal set; }

        public int Bottom => Top + Height;

        public IBinder? WindowToken => IsAttachedToWindow ? WindowTokenValue : null;

        private static readonly IBinder WindowTokenValue = new Binder();

        public ViewTreeObserver ViewTreeObserver => _observer ??= ViewTreeObserver.Instance;

        public Handler Handler { get; } = new Handler();

        public event EventHandler? Click;

        public event EventHandler<LongClickEventArgs>? LongClick;

        public event EventHandler<TouchEventArgs>? Touch;

        public event EventHandler<FocusChangeEventArgs>? FocusChange;

        private IOnClickListener? _clickListener;
        private IOnTouchListener? _touchListener;

        public void SetOnClickListener(IOnClickListener? listener)
        {
            _clickListener = listener;
            Clickable = true;
        }

        public void SetOnTouchListener(IOnTouchListener? listener) => _touchListener = listener;

        internal bool HandlesClick => Click != null || _clickListener != null || LongClick != null;

        /// <summary>
        /// Runs the click listeners, as a tap does; false when the view has none.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (_clickListener == null && Click == null)
            {
                return false;
            }

            _clickListener?.OnClick(this);
            // The listener and the Click event are kept apart, so both run; in Xamarin.Android the
            // event uses the one listener slot, so each replaces the other.
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Delivers a touch: the touch listener first (it may consume it), then the view's own
        /// handling.
        /// </summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (_touchListener != null && Enabled && _touchListener.OnTouch(this, e))
            {
                return true;
            }

            // The Touch event runs even on a disabled view; in Xamarin.Android it is the touch
            // listener itself, which Android skips while the view is disabled.
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch.Invoke(this, args);
                if (args.Handled) return true;
            }

            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public bool RequestFocus()
        {
            // Focus is granted whatever Focusable, Enabled or Visibility say, and true is always
            // returned; Android returns false for a view that cannot take focus.
            if (!IsFocused)
            {
                Device.SetFocus(this);
            }

            return true;
        }

        public void ClearFocus()
        {
            if (IsFocused) Device.SetFocus(null);
        }

        internal void SetFocused(bool focused)
        {
            IsFocused = focused;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, focused));
        }

        public T? FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;

        public View? FindViewById(int id) => FindViewTraversal(id);

        internal virtual View? FindViewTraversal(int id) => Id == id && id != NoId ? this : null;

        public bool Post(Action action)
        {
            // Queued at once even when the view is not attached; Android holds such work until the
            // view attaches.
            Looper.MainLooper.Enqueue(action, 0, this);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.MainLooper.Enqueue(action, delayMillis, this);
            return true;
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Context.Resources.GetDrawable(resid);

        public void SetBackgroundDrawable(Drawable? drawable) => Background = drawable;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>
        /// Spoken by a screen reader; the device keeps it as output.
        /// </summary>
        public void AnnounceForAccessibility(string? text) => Device.Output("announce", text ?? string.Empty);

        public void Invalidate()
        {
        }

        public void RequestLayout() => Device.RequestLayout();

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public virtual bool CanScrollVertically(int direction) => false;

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        /// <summary>
        /// Tells this view and those inside it that they joined (or left) the window.
        /// </summary>
        internal void DispatchWindowAttachment(bool attached)
        {
            // The view's own hook runs before its children's on detach as on attach; Android
            // detaches the children before calling the parent's hook.
            if (attached) OnAttachedToWindow(); else OnDetachedFromWindow();
            if (this is ViewGroup group)
            {
                foreach (var child in group.Children.ToList()) child.DispatchWindowAttachment(attached);
            }
        }

        protected virtual IParcelable? OnSaveInstanceState() => null;

        protected virtual void OnRestoreInstanceState(IParcelable? state)
        {
        }

        /// <summary>
        /// Sets what a layout element gives every view: id, visibility, enabled, text and the like.
        /// </summary>
        internal virtual void ApplyLayoutAttributes(IAttributeSet attrs)
        {
            const string ns = "http://schemas.android.com/apk/res/android";
            var id = ResourceTable.Resolve(attrs.GetAttributeValue(ns, "id"));
            if (id != 0) Id = id;
            var visibility = attrs.GetAttributeValue(ns, "visibility");
            if (visibility != null) _visibility = ParseVisibility(visibility);
            if (attrs.GetAttributeValue(ns, "enabled") == "false") _enabled = false;
            if (attrs.GetAttributeValue(ns, "clickable") == "true") Clickable = true;
            ContentDescription = attrs.GetAttributeValue(ns, "contentDescription") ?? ContentDescription;
            var background = ResourceTable.Resolve(attrs.GetAttributeValue(ns, "background"));
            if (background != 0) SetBackgroundResource(background);
            var height = attrs.GetAttributeValue(ns, "layout_height");
            var width = attrs.GetAttributeValue(ns, "layout_width");
            LayoutParameters = new ViewGroup.MarginLayoutParams(ParseSize(width), ParseSize(height));
        }

        private static int ParseSize(string? value)
        {
            if (value == null || value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (value == "match_parent" || value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            // Units are dropped and the leading digits scaled by density: "16dp", "16sp" and
            // "16px" all give 32 at density 2; a value with no leading digits gives wrap_content.
            var digits = new string(value.TakeWhile(char.IsDigit).ToArray());
            return int.TryParse(digits, out var size) ? (int)(size * Resources.System.DisplayMetrics.Density) : ViewGroup.LayoutParams.WrapContent;
        }

        internal static ViewStates ParseVisibility(string value)
        {
            return value switch
            {
                "gone" => ViewStates.Gone,
                "invisible" => ViewStates.Invisible,
                _ => ViewStates.Visible,
            };
        }

        internal virtual void OnFinishInflate()
        {
        }

        /// <summary>
        /// A short text of the view's state for the host's screen dump.
        /// </summary>
        internal virtual string Describe() => string.Empty;

        public interface IOnClickListener
        {
            void OnClick(View? v);
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View? v, MotionEvent? e);
        }

        public interface IOnApplyWindowInsetsListener
        {
            WindowInsets OnApplyWindowInsets(View? v, WindowInsets? insets);
        }

        public class AccessibilityDelegate : Java.Lang.Object
        {
            public virtual void OnInitializeAccessibilityNodeInfo(View? host, Android.Views.Accessibility.AccessibilityNodeInfo? info)
            {
            }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus)
            {
                Handled = handled;
                HasFocus = hasFocus;
            }

            public bool Handled { get; set; }

            public bool HasFocus { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }
    }
}

namespace Android.OS
{
    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }
}

namespace Android.Views.Accessibility
{
    public class AccessibilityNodeInfo : Java.Lang.Object
    {
        public string? ClassName { get; set; }

        public string? ContentDescription { get; set; }
    }

    [Flags]
    public enum EventTypes
    {
        ViewClicked = 1,
        ViewFocused = 8,
        Announcement = 16384,
    }

    /// <summary>
    /// No screen reader runs on the device.
    /// </summary>
    public sealed class AccessibilityManager : Java.Lang.Object
    {
        private AccessibilityManager()
        {
        }

        public static AccessibilityManager Instance { get; } = new AccessibilityManager();

        public bool IsEnabled => false;

        public void Interrupt()
        {
        }
    }
}
