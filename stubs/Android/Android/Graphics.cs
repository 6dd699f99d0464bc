// Stand-in for Android.Graphics and Android.Graphics.Drawables: colours, bitmaps with pixels, a canvas that records what is drawn, paints, typefaces and drawables made from the app's drawable XML.
using System.Xml.Linq;
using Android.Content.Res;

namespace Android.Graphics
{
    /// <summary>
    /// An ARGB colour.
    /// </summary>
    public struct Color
    {
        public Color(int argb)
        {
            A = (byte)(argb >> 24);
            R = (byte)(argb >> 16);
            G = (byte)(argb >> 8);
            B = (byte)argb;
        }

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public static implicit operator int(Color color) => color.ToArgb();

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color Transparent => new Color(0);

        public static Color DimGray => new Color(unchecked((int)0xFF696969));

        public static Color AliceBlue => new Color(unchecked((int)0xFFF0F8FF));

        /// <summary>
        /// Parses #RRGGBB or #AARRGGBB (and the short forms); anything else throws as on Android.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString?.Trim() ?? string.Empty;
            if (hex.StartsWith("#", StringComparison.Ordinal))
            {
                hex = hex.Substring(1);
                // This stub accepts #RGB and #ARGB by doubling each digit, which Android's
                // parseColor rejects, and it throws for colour names such as "red" that Android
                // accepts.
                if (hex.Length == 3 || hex.Length == 4)
                {
                    hex = string.Concat(hex.Select(c => new string(c, 2)));
                }

                if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out var value))
                {
                    return new Color(unchecked((int)(hex.Length == 6 ? 0xFF000000 | value : value)));
                }
            }

            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }

        public override string ToString() => $"#{ToArgb():X8}";
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(string family, TypefaceStyle style)
        {
            Family = family;
            Style = style;
        }

        public string Family { get; }

        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);

        public static Typeface DefaultBold { get; } = new Typeface("sans-serif", TypefaceStyle.Bold);

        public static Typeface Create(Typeface? family, TypefaceStyle style) => new Typeface(family?.Family ?? "sans-serif", style);

        public static Typeface Create(string? familyName, TypefaceStyle style) => new Typeface(familyName ?? "sans-serif", style);

        /// <summary>
        /// A font from the app's assets, named by its file.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager? manager, string path) => new Typeface(path, TypefaceStyle.Normal);
    }

    /// <summary>
    /// A bitmap of ARGB pixels.
    /// </summary>
    public class Bitmap : Java.Lang.Object
    {
        private int[] _pixels;
        private int _width;
        private int _height;

        private Bitmap(int width, int height)
        {
            if (width <= 0 || height <= 0) throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            _width = width;
            _height = height;
            _pixels = new int[width * height];
        }

        /// <summary>
        /// Setting the size reconfigures the bitmap, keeping its pixels where they still fit.
        /// </summary>
        public int Width
        {
            get => _width;
            set => Reconfigure(value, _height);
        }

        public int Height
        {
            get => _height;
            set => Reconfigure(_width, value);
        }

        private void Reconfigure(int width, int height)
        {
            var pixels = new int[width * height];
            for (var y = 0; y < Math.Min(height, _height); y++)
            {
                Array.Copy(_pixels, y * _width, pixels, y * width, Math.Min(width, _width));
            }

            _pixels = pixels;
            _width = width;
            _height = height;
        }

        public static Bitmap CreateBitmap(int width, int height, Config? config) => new Bitmap(width, height);

        /// <summary>
        /// Android throws IllegalArgumentException when the rectangle falls outside the bitmap or
        /// the array, and IllegalStateException on an immutable bitmap. This stub checks neither,
        /// so a row wider than the space left in the bitmap runs on into the next row.
        /// </summary>
        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (var row = 0; row < height; row++)
            {
                Array.Copy(pixels, offset + row * stride, _pixels, (y + row) * Width + x, width);
            }
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }
    }

    /// <summary>
    /// Draws on a bitmap; here each call is recorded, in order.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public int Width => Bitmap.Width;

        public int Height => Bitmap.Height;

        /// <summary>
        /// Android's Canvas writes pixels into the bitmap. This stub only appends one text line per
        /// call here and never changes the bitmap's pixels.
        /// </summary>
        public List<string> Drawn { get; } = new List<string>();

        public void DrawCircle(float cx, float cy, float radius, Paint paint) => Drawn.Add($"circle {cx},{cy} r{radius} {new Color(paint.Color)}");

        /// <summary>
        /// DrawLine and DrawText ignore the paint; only DrawCircle records its colour.
        /// </summary>
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) => Drawn.Add($"line {startX},{startY}-{stopX},{stopY}");

        public void DrawText(string text, float x, float y, Paint paint) => Drawn.Add($"text \"{text}\" {x},{y}");
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            AntiAlias = flags.HasFlag(PaintFlags.AntiAlias);
        }

        public bool AntiAlias { get; set; }

        public int Color { get; set; } = Android.Graphics.Color.Black;

        public float StrokeWidth { get; set; }

        public Cap? StrokeCap { get; set; }

        public float TextSize { get; set; } = 12f;

        public Align? TextAlign { get; set; }

        public Typeface? Typeface { get; private set; }

        public Style? PaintStyle { get; private set; }

        public ColorFilter? ColorFilter { get; set; }

        public void SetStyle(Style style) => PaintStyle = style;

        public Typeface? SetTypeface(Typeface? typeface) => Typeface = typeface;

        /// <summary>
        /// Android measures ascent and descent from the typeface's font metrics. Here they are
        /// fixed fractions of TextSize whatever typeface is set, so a TextSize of 20 gives -16 and
        /// 4.
        /// </summary>
        public float Ascent() => -0.8f * TextSize;

        public float Descent() => 0.2f * TextSize;

        public sealed class Style : Java.Lang.Object
        {
            private Style()
            {
            }

            public static Style Fill { get; } = new Style();

            public static Style Stroke { get; } = new Style();
        }

        public sealed class Cap : Java.Lang.Object
        {
            private Cap()
            {
            }

            public static Cap Round { get; } = new Cap();
        }

        public sealed class Align : Java.Lang.Object
        {
            private Align()
            {
            }

            public static Align Left { get; } = new Align();

            public static Align Center { get; } = new Align();

            public static Align Right { get; } = new Align();
        }
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class Point : Java.Lang.Object
    {
        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }

        public PorterDuff.Mode Mode { get; }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            private Mode()
            {
            }

            public static Mode SrcAtop { get; } = new Mode();
        }
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A drawable; <see cref="ResourceId"/> names the resource it came from.
    /// </summary>
    public class Drawable : Java.Lang.Object
    {
        public int ResourceId { get; internal set; }

        public Rect Bounds { get; } = new Rect();

        public ColorFilter? ColorFilter { get; private set; }

        public int Alpha { get; set; } = 255;

        /// <summary>
        /// Every drawable here is 24 dp (48 px) square.
        /// </summary>
        public virtual int IntrinsicWidth => 48;

        /// <summary>
        /// Android's base Drawable reports -1 for both intrinsic sizes when it has none. Here every
        /// drawable, a ColorDrawable included, reports 48.
        /// </summary>
        public virtual int IntrinsicHeight => 48;

        public Drawable Current => this;

        public virtual Drawable Mutate() => this;

        /// <summary>
        /// Android's base Drawable returns null here. This stub gives every drawable a state whose
        /// NewDrawable makes a copy through Copy.
        /// </summary>
        public virtual ConstantState GetConstantState() => new ConstantState(this);

        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);

        public void SetColorFilter(ColorFilter? colorFilter) => ColorFilter = colorFilter;

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);

        /// <summary>
        /// Android's base Drawable has no drawing of its own. This stub records the bounds only and
        /// ignores Alpha and ColorFilter.
        /// </summary>
        public virtual void Draw(Canvas canvas) => canvas.Drawn.Add($"drawable {Bounds.Left},{Bounds.Top}-{Bounds.Right},{Bounds.Bottom}");

        protected virtual Drawable Copy() => new Drawable { ResourceId = ResourceId };

        /// <summary>
        /// Builds a drawable from its XML: layer-list, shape or anything else as a plain drawable.
        /// </summary>
        internal static Drawable FromXml(XElement element, int resourceId)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            Drawable drawable;
            switch (element.Name.LocalName)
            {
                case "layer-list":
                    drawable = new LayerDrawable(element.Elements("item").Select(item =>
                    {
                        var inner = item.Elements().FirstOrDefault();
                        var layer = inner == null ? new GradientDrawable() : FromXml(inner, 0);
                        layer.LayerId = ResourceTable.Resolve((string?)item.Attribute(android + "id"));
                        return layer;
                    }).ToArray());
                    break;
                case "shape":
                    // Android reads a shape's solid, stroke and corners children. This stub
                    // ignores them, so the GradientDrawable starts with no fill, no stroke and a
                    // corner radius of 0.
                    drawable = new GradientDrawable();
                    break;
                default:
                    drawable = new Drawable();
                    break;
            }

            drawable.ResourceId = resourceId;
            return drawable;
        }

        internal int LayerId { get; set; }

        public class ConstantState : Java.Lang.Object
        {
            private readonly Drawable _drawable;

            internal ConstantState(Drawable drawable)
            {
                _drawable = drawable;
            }

            public Drawable NewDrawable()
            {
                var copy = _drawable.Copy();
                copy.LayerId = _drawable.LayerId;
                return copy;
            }
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        protected override Drawable Copy() => new ColorDrawable(Color) { ResourceId = ResourceId };
    }

    /// <summary>
    /// A shape with a fill colour and a stroke.
    /// </summary>
    public class GradientDrawable : Drawable
    {
        public int? FillColor { get; private set; }

        public int StrokeWidth { get; private set; }

        public int? StrokeColor { get; private set; }

        public float CornerRadius { get; set; }

        public void SetColor(int argb) => FillColor = argb;

        public void SetColor(Color color) => FillColor = color.ToArgb();

        public void SetColor(ColorStateList? colorStateList) => FillColor = colorStateList?.DefaultColor;

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color.ToArgb();
        }

        public void SetStroke(int width, int color) => SetStroke(width, new Color(color));

        protected override Drawable Copy() => new GradientDrawable { ResourceId = ResourceId, FillColor = FillColor, StrokeWidth = StrokeWidth, StrokeColor = StrokeColor, CornerRadius = CornerRadius };
    }

    public class LayerDrawable : Drawable
    {
        private readonly Drawable[] _layers;

        public LayerDrawable(Drawable[] layers)
        {
            _layers = layers;
        }

        public Drawable? FindDrawableByLayerId(int id) => _layers.FirstOrDefault(l => l.LayerId == id);

        public Drawable GetDrawable(int index) => _layers[index];

        protected override Drawable Copy() => new LayerDrawable(_layers.Select(l => l.GetConstantState().NewDrawable()).ToArray()) { ResourceId = ResourceId };
    }

    public class PaintDrawable : Drawable
    {
        public PaintDrawable()
        {
        }

        public PaintDrawable(int color)
        {
            Paint.Color = color;
        }

        public Paint Paint { get; } = new Paint();

        public float[]? CornerRadii { get; private set; }

        public void SetCornerRadii(float[]? radii) => CornerRadii = radii;
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources? resources, Bitmap? bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap? Bitmap { get; }
    }
}
