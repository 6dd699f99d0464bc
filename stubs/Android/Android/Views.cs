// Stand-in for Android.Views: views with their state, children and listeners, the layout inflater over the app's layout XML, the tree observer and touch events.
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Stub;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum ImportantForAccessibility
    {
        Auto = 0,
        Yes = 1,
        No = 2,
        NoHideDescendants = 4,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Top = 48,
        Bottom = 80,
        Center = 17,
        Start = 8388611,
        End = 8388613,
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128,
        Secure = 8192,
        LayoutNoLimits = 512,
        TranslucentStatus = 67108864,
        DrawsSystemBarBackgrounds = -2147483648,
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Mask = 255,
    }

    /// <summary>
    /// A touch at a point of a view.
    /// </summary>
    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            X = x;
            Y = y;
        }

        public MotionEventActions Action { get; }

        public float X { get; }

        public float Y { get; }

        public float GetX() => X;

        public float GetY() => Y;
    }

    /// <summary>
    /// Turns a down and up pair into a single tap.
    /// </summary>
    public class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener _listener;

        public GestureDetector(Context? context, IOnGestureListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Every Down goes to OnDown and every Up to OnSingleTapUp, however far the finger moved or
        /// however long the touch lasted, and OnLongPress is never called; Android's detector
        /// reports a single tap only for a short touch that stays in place, and it also detects
        /// long presses, scrolls, flings and double taps.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            return e.Action switch
            {
                MotionEventActions.Down => _listener.OnDown(e),
                MotionEventActions.Up => _listener.OnSingleTapUp(e),
                _ => false,
            };
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);

            bool OnSingleTapUp(MotionEvent e);

            void OnLongPress(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;

            public virtual bool OnSingleTapUp(MotionEvent e) => false;

            public virtual void OnLongPress(MotionEvent e)
            {
            }
        }
    }

    public class WindowInsets : Java.Lang.Object
    {
        public int SystemWindowInsetTop { get; set; }
    }

    public interface IMenuItem
    {
        int ItemId { get; }

        string? TitleFormatted { get; }

        bool IsChecked { get; }

        IMenuItem SetTitle(string? title);

        IMenuItem SetChecked(bool isChecked);
    }

    public interface IMenu
    {
        int Size();

        IMenuItem GetItem(int index);

        IMenuItem? FindItem(int id);
    }

    /// <summary>
    /// A view holding others; finds ids among them, depth first.
    /// </summary>
    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context? context) : base(context)
        {
        }

        public ViewGroup(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public int ChildCount => _children.Count;

        internal IReadOnlyList<View> Children => _children;

        /// <summary>
        /// Every group has a transition here (on Android, those with animateLayoutChanges).
        /// </summary>
        public Android.Animation.LayoutTransition? LayoutTransition { get; set; } = new Android.Animation.LayoutTransition();

        public View? GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View? child) => child == null ? -1 : _children.IndexOf(child);

        public virtual void AddView(View? child) => AddView(child, -1);

        public virtual void AddView(View? child, int index)
        {
            // A null child is ignored here; Android throws an IllegalArgumentException instead.
            if (child == null)
            {
                return;
            }

            if (child.Parent != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            child.LayoutParameters = GenerateLayoutParams(child.LayoutParameters ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent));
            // An index past the end appends the child here, where Android throws an
            // IndexOutOfBoundsException; a negative index appends in both.
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
            child.Parent = this;
            if (IsAttachedToWindow) child.DispatchWindowAttachment(true);
            Device.RequestLayout();
        }

        public virtual void AddView(View? child, LayoutParams? layoutParams)
        {
            if (child != null && layoutParams != null)
            {
                child.LayoutParameters = layoutParams;
            }

            AddView(child, -1);
        }

        public virtual void AddView(View? child, int width, int height) => AddView(child, new LayoutParams(width, height));

        public virtual void RemoveView(View? child)
        {
            if (child != null && _children.Remove(child))
            {
                if (IsAttachedToWindow) child.DispatchWindowAttachment(false);
                child.Parent = null;
                Device.RequestLayout();
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                if (IsAttachedToWindow) child.DispatchWindowAttachment(false);
                child.Parent = null;
            }

            _children.Clear();
            Device.RequestLayout();
        }

        /// <summary>
        /// The layout parameters of this group's kind for a new child, as a parent makes them.
        /// </summary>
        internal virtual LayoutParams GenerateLayoutParams(LayoutParams source) => source;

        internal override View? FindViewTraversal(int id)
        {
            if (Id == id && id != NoId)
            {
                return this;
            }

            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Layout parameters; only the sizes are kept.
        /// </summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams margins)
                {
                    SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
                }
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    /// <summary>
    /// Calls its global-layout listeners after each layout pass of the device.
    /// </summary>
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> _listeners = new List<IOnGlobalLayoutListener>();

        internal ViewTreeObserver()
        {
        }

        internal static ViewTreeObserver Instance { get; } = new ViewTreeObserver();

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            if (!_listeners.Contains(listener)) _listeners.Add(listener);
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _listeners.Remove(listener);

        internal void DispatchGlobalLayout()
        {
            foreach (var listener in _listeners.ToList())
            {
                listener.OnGlobalLayout();
            }
        }

        public interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }
    }

    /// <summary>
    /// Builds views from the app's layout XML: framework views by short name, bound and custom
    /// views by class name (matched to .NET type names without case, a leading "com." dropped),
    /// with &lt;include&gt; and &lt;merge&gt;.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static readonly Dictionary<string, Type?> TypeCache = new Dictionary<string, Type?>();

        public LayoutInflater(Context? context)
        {
            Context = context ?? Android.App.Application.Context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context? context) => new LayoutInflater(context);

        public static LayoutInflater FromContext(Context? context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup? root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup? root, bool attachToRoot)
        {
            var doc = ResourceTable.GetXml(resource)
                ?? throw new Resources.NotFoundException($"Resource ID #0x{resource:x}");
            var element = doc.Root!;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new Android.Views.InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }

                AddChildren(element, root);
                return root;
            }

            var view = CreateView(element);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }

            return view;
        }

        private View CreateView(XElement element)
        {
            var attrs = new XmlAttributeSet(element);
            var type = ResolveType(element.Name.LocalName == "view" ? (string?)element.Attribute("class") ?? "View" : element.Name.LocalName);
            View view;
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                view = withAttrs != null
                    ? (View)withAttrs.Invoke(new object?[] { Context, attrs })
                    : (View)Activator.CreateInstance(type, Context)!;
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw new InflateException($"Error inflating class {element.Name.LocalName}", e.InnerException);
            }

            view.ApplyLayoutAttributes(attrs);
            if (view is ViewGroup group)
            {
                AddChildren(element, group);
                group.OnFinishInflate();
            }

            return view;
        }

        private void AddChildren(XElement parent, ViewGroup group)
        {
            foreach (var child in parent.Elements())
            {
                // Only the id and visibility of the include tag are carried over to the included
                // view here; Android also lets the include tag's layout_ attributes override the
                // included root's layout parameters.
                if (child.Name.LocalName == "include")
                {
                    var layout = ResourceTable.Resolve((string?)child.Attribute("layout"));
                    var doc = ResourceTable.GetXml(layout) ?? throw new InflateException("<include> names no layout");
                    if (doc.Root!.Name.LocalName == "merge")
                    {
                        AddChildren(doc.Root, group);
                        continue;
                    }

                    var included = CreateView(doc.Root);
                    var id = ResourceTable.Resolve((string?)child.Attribute(AndroidNs + "id"));
                    if (id != 0) included.Id = id;
                    var visibility = (string?)child.Attribute(AndroidNs + "visibility");
                    if (visibility != null) included.Visibility = View.ParseVisibility(visibility);
                    group.AddView(included);
                }
                else if (child.Name.LocalName != "requestFocus")
                {
                    group.AddView(CreateView(child));
                }
            }
        }

        private static Type ResolveType(string name)
        {
            lock (TypeCache)
            {
                if (!TypeCache.TryGetValue(name, out var type))
                {
                    type = FindType(name);
                    TypeCache[name] = type;
                }

                return type ?? throw new InflateException($"Error inflating class {name}: class not found");
            }
        }

        private static Type? FindType(string name)
        {
            var candidates = name.Contains('.')
                ? new[] { name, name.StartsWith("com.", StringComparison.Ordinal) ? name.Substring(4) : name, name.StartsWith("com.google.", StringComparison.Ordinal) ? name.Substring(11) : name }
                : new[] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name };
            var assemblies = new List<Assembly> { typeof(View).Assembly };
            if (ResourceTable.AppAssembly != null) assemblies.Add(ResourceTable.AppAssembly);
            foreach (var candidate in candidates)
            {
                foreach (var assembly in assemblies)
                {
                    var type = assembly.GetType(candidate, false, true);
                    if (type != null && typeof(View).IsAssignableFrom(type))
                    {
                        return type;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The attributes of one layout element, by local name.
        /// </summary>
        private sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly XElement _element;

            public XmlAttributeSet(XElement element)
            {
                _element = element;
            }

            public int AttributeCount => _element.Attributes().Count();

            public string? GetAttributeValue(string? namespaceUri, string name)
            {
                return namespaceUri == null
                    ? _element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value
                    : (string?)_element.Attribute(XName.Get(name, namespaceUri));
            }
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }

        public InflateException(string message, System.Exception inner) : base(message + ": " + inner.Message, inner)
        {
        }
    }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;
        private Action? _end;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        /// <summary>
        /// The value is set at once here, before Start is called, and SetDuration ignores its
        /// argument; Android animates toward the value over the duration once the animation starts.
        /// </summary>
        public ViewPropertyAnimator Alpha(float value)
        {
            _view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator TranslationY(float value)
        {
            _view.TranslationY = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration) => this;

        /// <summary>
        /// Animations end at once: the end action is posted to the UI thread.
        /// </summary>
        public void Start()
        {
            if (_end != null) _view.Post(_end);
        }
    }

    /// <summary>
    /// An activity's or dialog's window: flags, soft input mode and its decor view.
    /// </summary>
    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public SoftInput SoftInputMode { get; private set; }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public Drawable? Background { get; private set; }

        public View? DecorView { get; internal set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;

        public void SetBackgroundDrawable(Drawable? drawable) => Background = drawable;
    }

    public class WindowManagerLayoutParams : Java.Lang.Object
    {
        public float ScreenBrightness { get; set; } = -1f;
    }
}
