// Stand-in for Android.Widget: text, buttons, check boxes, radio groups, images, progress bars, layouts, pickers and toasts, each keeping the state the app sets.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Stub;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    [Flags]
    public enum ShowDividers
    {
        None = 0,
        Beginning = 1,
        Middle = 2,
        End = 4,
    }

    /// <summary>
    /// A toast: shown as a line of output.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context? context, string? text, ToastLength duration) => new Toast(text ?? string.Empty);

        public static Toast MakeText(Context? context, int resId, ToastLength duration) => new Toast(Resources.System.GetString(resId));

        public void Show() => Device.Output("toast", _text);
    }

    /// <summary>
    /// A view showing text; setting the text raises TextChanged and AfterTextChanged.
    /// </summary>
    public class TextView : View
    {
        private string _text = string.Empty;

        public TextView(Context? context) : base(context)
        {
        }

        public TextView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public TextView(Context? context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public virtual string? Text
        {
            get => _text;
            set
            {
                var before = _text;
                _text = value ?? string.Empty;
                TextFormatted = null;
                // The events fire only when the text differs, and no before-change event is
                // raised; Android notifies text watchers before and after every setText, even for
                // the same text.
                if (before != _text)
                {
                    TextChanged?.Invoke(this, new TextChangedEventArgs(_text, 0, before.Length, _text.Length));
                    AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(_text)));
                }
            }
        }

        public Java.Lang.ICharSequence? TextFormatted { get; private set; }

        public string? Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public InputTypes InputType { get; set; }

        public int CurrentTextColor { get; private set; } = Color.Black.ToArgb();

        public int TextAppearanceResource { get; private set; }

        public Typeface? Typeface { get; set; }

        public float TextSize { get; set; } = 14f;

        public event EventHandler<TextChangedEventArgs>? TextChanged;

        public event EventHandler<AfterTextChangedEventArgs>? AfterTextChanged;

        public event EventHandler<EditorActionEventArgs>? EditorAction;

        public void SetText(Java.Lang.ICharSequence? text, BufferType type)
        {
            Text = text?.ToString();
            TextFormatted = text;
        }

        public void SetText(string? text, BufferType type) => Text = text;

        public void Append(string? text) => Text = _text + text;

        public void Append(Java.Lang.ICharSequence? text)
        {
            var builder = new SpannableStringBuilder(TextFormatted ?? (Java.Lang.ICharSequence)new SpannableString(_text));
            builder.Append(text);
            SetText(builder, BufferType.Spannable);
        }

        public void SetTextColor(Color color) => CurrentTextColor = color.ToArgb();

        /// <summary>
        /// A null list keeps the current color here; Android throws a NullPointerException.
        /// </summary>
        public void SetTextColor(ColorStateList? colors) => CurrentTextColor = colors?.DefaultColor ?? CurrentTextColor;

        /// <summary>
        /// Only the id is recorded; Android also applies the style's text color, size and typeface.
        /// </summary>
        public void SetTextAppearance(int resId) => TextAppearanceResource = resId;

        public void SetTextAppearance(Context? context, int resId) => TextAppearanceResource = resId;

        /// <summary>
        /// The style argument is ignored here; Android applies it to the typeface, faking bold or
        /// italic where the font lacks them.
        /// </summary>
        public void SetTypeface(Typeface? typeface, TypefaceStyle style) => Typeface = typeface;

        /// <summary>
        /// The keyboard's action key (Done, Search, ...), as the host presses it.
        /// </summary>
        public bool OnEditorAction(ImeAction action)
        {
            if (EditorAction == null) return false;
            var args = new EditorActionEventArgs(true, action, null);
            EditorAction.Invoke(this, args);
            return args.Handled;
        }

        internal override void ApplyLayoutAttributes(IAttributeSet attrs)
        {
            base.ApplyLayoutAttributes(attrs);
            const string ns = "http://schemas.android.com/apk/res/android";
            var text = attrs.GetAttributeValue(ns, "text");
            // A resource reference is not resolved here, so the text stays as it was; Android
            // loads the referenced string.
            if (text != null && !text.StartsWith("@", StringComparison.Ordinal)) _text = text;
            Hint = attrs.GetAttributeValue(ns, "hint") ?? Hint;
        }

        internal override string Describe() => (string.IsNullOrEmpty(_text) ? string.Empty : $"\"{_text}\"") + (string.IsNullOrEmpty(Hint) || !string.IsNullOrEmpty(_text) ? string.Empty : $" hint=\"{Hint}\"");

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent? e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }

            public KeyEvent? Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context? context) : base(context)
        {
            Focusable = true;
            FocusableInTouchMode = true;
        }

        public EditText(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
            Focusable = true;
            FocusableInTouchMode = true;
        }
    }

    public class Button : TextView
    {
        public Button(Context? context) : base(context)
        {
            Clickable = true;
        }

        public Button(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
            Clickable = true;
        }
    }

    /// <summary>
    /// A button with a checked state; a tap toggles it (a radio button only checks).
    /// </summary>
    public class CompoundButton : Button
    {
        private bool _checked;

        public CompoundButton(Context? context) : base(context)
        {
        }

        public CompoundButton(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.OnChildChecked(this, value);
            }
        }

        public event EventHandler<CheckedChangeEventArgs>? CheckedChange;

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            // A disabled button does not toggle here, and true is returned whatever the click
            // listener did; Android toggles on every PerformClick and returns whether a listener
            // handled the click.
            if (Enabled) Toggle();
            base.PerformClick();
            return true;
        }

        internal override void ApplyLayoutAttributes(IAttributeSet attrs)
        {
            base.ApplyLayoutAttributes(attrs);
            _checked = attrs.GetAttributeValue("http://schemas.android.com/apk/res/android", "checked") == "true";
        }

        internal override string Describe() => base.Describe() + (Checked ? " [x]" : " [ ]");

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context? context) : base(context)
        {
        }

        public CheckBox(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context? context) : base(context)
        {
        }

        public Switch(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context? context) : base(context)
        {
        }

        public RadioButton(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context? context) : base(context)
        {
        }

        public LinearLayout(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public LinearLayout(Context? context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        public LinearLayout(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(null)
        {
        }

        public Orientation Orientation { get; set; }

        public GravityFlags Gravity { get; private set; }

        public Drawable? DividerDrawable { get; private set; }

        public ShowDividers ShowDividers { get; set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public void SetDividerDrawable(Drawable? divider) => DividerDrawable = divider;

        internal override void ApplyLayoutAttributes(IAttributeSet attrs)
        {
            base.ApplyLayoutAttributes(attrs);
            if (attrs.GetAttributeValue("http://schemas.android.com/apk/res/android", "orientation") == "vertical") Orientation = Orientation.Vertical;
        }

        internal override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams source) => source as LayoutParams ?? new LayoutParams(source);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    /// <summary>
    /// A group of radio buttons: checking one unchecks the others.
    /// </summary>
    public class RadioGroup : LinearLayout
    {
        private bool _updating;

        public RadioGroup(Context? context) : base(context)
        {
        }

        public RadioGroup(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public int CheckedRadioButtonId { get; private set; } = NoId;

        public event EventHandler<CheckedChangeEventArgs>? CheckedChange;

        public void Check(int id)
        {
            var button = FindViewById<RadioButton>(id);
            if (button != null)
            {
                button.Checked = true;
            }
            else
            {
                // An id that matches no radio button clears the group here; Android records that
                // id as the checked one.
                ClearCheck();
            }
        }

        public void ClearCheck()
        {
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is RadioButton button) button.Checked = false;
            }

            // No CheckedChange is raised here; Android's clearCheck reports the change with an id
            // of -1.
            CheckedRadioButtonId = NoId;
        }

        internal void OnChildChecked(CompoundButton button, bool isChecked)
        {
            if (_updating || !isChecked) return;
            _updating = true;
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is RadioButton other && other != button) other.Checked = false;
            }

            _updating = false;
            CheckedRadioButtonId = button.Id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context? context) : base(context)
        {
        }

        public FrameLayout(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context? context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        internal override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams source) => source as LayoutParams ?? new LayoutParams(source);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context? context) : base(context)
        {
        }

        public RelativeLayout(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context? context) : base(context)
        {
        }

        public ScrollView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public ScrollView(Context? context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
        }

        /// <summary>
        /// Returns the view's own height here; Android's ScrollView returns the height of its
        /// content.
        /// </summary>
        protected virtual int ComputeVerticalScrollRange() => Height;
    }

    public class ImageView : View
    {
        public ImageView(Context? context) : base(context)
        {
        }

        public ImageView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The drawable resource shown, or 0 for a bitmap or a drawable set in code.
        /// </summary>
        public int ImageResource { get; private set; }

        public Drawable? Drawable { get; private set; }

        public Bitmap? ImageBitmap { get; private set; }

        public ColorFilter? ColorFilter { get; private set; }

        public ColorStateList? ImageTintList { get; set; }

        public ScaleType? CurrentScaleType { get; private set; }

        public bool AdjustViewBounds { get; private set; }

        public int[]? ImageState { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
            ImageBitmap = null;
            Drawable = null;
        }

        public void SetImageDrawable(Drawable? drawable)
        {
            Drawable = drawable;
            ImageResource = drawable?.ResourceId ?? 0;
            ImageBitmap = null;
        }

        public void SetImageBitmap(Bitmap? bitmap)
        {
            ImageBitmap = bitmap;
            ImageResource = 0;
            Drawable = null;
        }

        public void SetColorFilter(ColorFilter? filter) => ColorFilter = filter;

        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);

        public void SetScaleType(ScaleType scaleType) => CurrentScaleType = scaleType;

        public void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;

        /// <summary>
        /// The merge flag is ignored and the array is kept as given; Android merges it with the
        /// view's own drawable state when the flag is set.
        /// </summary>
        public void SetImageState(int[]? state, bool merge) => ImageState = state;

        internal override void ApplyLayoutAttributes(IAttributeSet attrs)
        {
            base.ApplyLayoutAttributes(attrs);
            ImageResource = ResourceTable.Resolve(attrs.GetAttributeValue("http://schemas.android.com/apk/res/android", "src"));
        }

        internal override string Describe() => ImageResource != 0 ? $"image={ResourceTable.Lookup(ImageResource)?.Name ?? ImageResource.ToString()}" : ImageBitmap != null ? $"bitmap {ImageBitmap.Width}x{ImageBitmap.Height}" : string.Empty;

        public sealed class ScaleType : Java.Lang.Object
        {
            private readonly string _name;

            private ScaleType(string name)
            {
                _name = name;
            }

            public static ScaleType FitCenter { get; } = new ScaleType("FitCenter");

            public static ScaleType FitEnd { get; } = new ScaleType("FitEnd");

            public static ScaleType FitXy { get; } = new ScaleType("FitXy");

            public static ScaleType CenterCrop { get; } = new ScaleType("CenterCrop");

            public static ScaleType CenterInside { get; } = new ScaleType("CenterInside");

            public override string ToString() => _name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context? context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        public ImageButton(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
            Clickable = true;
            Focusable = true;
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context? context) : base(context)
        {
        }

        public ProgressBar(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public int Max { get; set; } = 100;

        public int Progress { get; set; }

        public bool Indeterminate { get; set; } = true;

        internal override string Describe() => Indeterminate ? "busy" : $"{Progress}/{Max}";
    }

    /// <summary>
    /// A date picker (shown as its fields); the host sets the date with UpdateDate.
    /// </summary>
    public class DatePicker : FrameLayout
    {
        private DateTime _date = DateTime.Today;

        public DatePicker(Context? context) : base(context)
        {
        }

        public DatePicker(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public int Year => _date.Year;

        /// <summary>
        /// The month, 0 for January as on Android.
        /// </summary>
        public int Month => _date.Month - 1;

        public int DayOfMonth => _date.Day;

        /// <summary>
        /// Kept but not enforced: the date is not clamped to these bounds, as Android's picker
        /// clamps it.
        /// </summary>
        public long MinDate { get; set; }

        public long MaxDate { get; set; }

        public void UpdateDate(int year, int month, int dayOfMonth) => _date = new DateTime(year, month + 1, dayOfMonth);

        internal override string Describe() => _date.ToString("yyyy-MM-dd");
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context? context) : base(context)
        {
        }

        public TimePicker(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public int Hour { get; set; } = DateTime.Now.Hour;

        public int Minute { get; set; } = DateTime.Now.Minute;

        public Java.Lang.Integer CurrentHour { get => new Java.Lang.Integer(Hour); set => Hour = value.IntValue(); }

        public Java.Lang.Integer CurrentMinute { get => new Java.Lang.Integer(Minute); set => Minute = value.IntValue(); }

        /// <summary>
        /// Defaults to false here; Android's picker starts from the device's 12 or 24 hour setting.
        /// </summary>
        public bool Is24HourView { get; private set; }

        public void SetIs24HourView(Java.Lang.Boolean? is24HourView) => Is24HourView = is24HourView?.Value ?? false;

        internal override string Describe() => $"{Hour:00}:{Minute:00}";
    }

    /// <summary>
    /// An adapter of a list view: the app's own adapters derive from it and fill views on request.
    /// </summary>
    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object? GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View? GetView(int position, View? convertView, ViewGroup? parent);

        /// <summary>
        /// Only asks the device for a layout; Android's adapter notifies its registered data set
        /// observers instead.
        /// </summary>
        public void NotifyDataSetChanged() => Device.RequestLayout();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object? GetItem(int position) => null;
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context? context) : base(context)
        {
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView? parent, View? view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView? Parent { get; }

            public View? View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }
}

namespace Android.Views
{
    public class KeyEvent : Java.Lang.Object
    {
    }
}
