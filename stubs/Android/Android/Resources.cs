// Stand-in for Android.Content.Res and the platform's resource lookup: the app's Resource class (made by Android.Resources.targets) and its XML embedded in the app assembly.
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources by id and name. The generated Resource class registers itself here when
    /// the app assembly loads.
    /// </summary>
    public static class ResourceTable
    {
        private static readonly Dictionary<int, (string Kind, string Name)> ById = new Dictionary<int, (string, string)>();
        private static readonly Dictionary<string, int> ByName = new Dictionary<string, int>();
        private static readonly Dictionary<string, XDocument> Documents = new Dictionary<string, XDocument>();
        private static readonly Dictionary<string, string> Colors = new Dictionary<string, string>();

        public static Assembly? AppAssembly { get; private set; }

        public static void Register(Type resourceClass)
        {
            AppAssembly = resourceClass.Assembly;
            foreach (var kind in resourceClass.GetNestedTypes())
            {
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.IsLiteral && field.FieldType == typeof(int))
                    {
                        var id = (int)field.GetRawConstantValue()!;
                        if (kind.Name != "Styleable")
                        {
                            ById[id] = (kind.Name, field.Name);
                            ByName[kind.Name + "/" + field.Name] = id;
                        }
                    }
                }
            }

            foreach (var name in AppAssembly.GetManifestResourceNames().Where(n => n.Replace('\\', '/').StartsWith("Resources/values", StringComparison.Ordinal)))
            {
                foreach (var color in Load(name).Root!.Elements("color"))
                {
                    Colors[(string)color.Attribute("name")!] = color.Value.Trim();
                }
            }
        }

        private static XDocument Load(string manifestName)
        {
            lock (Documents)
            {
                if (!Documents.TryGetValue(manifestName, out var doc))
                {
                    using var stream = AppAssembly!.GetManifestResourceStream(manifestName)!;
                    doc = XDocument.Load(stream);
                    Documents[manifestName] = doc;
                }

                return doc;
            }
        }

        /// <summary>
        /// The kind (Id, Layout, Drawable, ...) and name of a resource id, or null.
        /// </summary>
        public static (string Kind, string Name)? Lookup(int id) => ById.TryGetValue(id, out var entry) ? entry : null;

        public static string? IdName(int id) => Lookup(id) is { Kind: "Id" } entry ? entry.Name : null;

        public static int GetId(string kind, string name) => ByName.TryGetValue(kind + "/" + name, out var id) ? id : 0;

        /// <summary>
        /// Resolves "@+id/x", "@id/x", "@drawable/x", "@style/x" and the like to an id; 0 when it
        /// names nothing.
        /// </summary>
        public static int Resolve(string? reference)
        {
            if (reference == null || !reference.StartsWith("@", StringComparison.Ordinal))
            {
                return 0;
            }

            var slash = reference.IndexOf('/');
            if (slash < 0)
            {
                return 0;
            }

            var kind = reference.Substring(1, slash - 1).TrimStart('+');
            if (kind.Contains(':'))
            {
                return 0;
            }

            var name = reference.Substring(slash + 1).Replace('.', '_');
            var className = kind switch
            {
                "id" => "Id",
                "layout" => "Layout",
                "drawable" => "Drawable",
                "mipmap" => "Mipmap",
                "color" => "Color",
                "style" => "Style",
                "string" => "String",
                "menu" => "Menu",
                "attr" => "Attribute",
                "dimen" => "Dimension",
                _ => kind,
            };
            return GetId(className, name);
        }

        /// <summary>
        /// The XML of a layout, menu or drawable resource.
        /// </summary>
        public static XDocument? GetXml(int id)
        {
            if (Lookup(id) is not { } entry || AppAssembly == null)
            {
                return null;
            }

            var folder = entry.Kind.ToLowerInvariant();
            var manifestName = AppAssembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.Replace('\\', '/') == $"Resources/{folder}/{entry.Name}.xml");
            return manifestName == null ? null : Load(manifestName);
        }

        public static string? GetColorValue(string name) => Colors.TryGetValue(name, out var value) ? value : null;
    }

    /// <summary>
    /// Reads the app's resources: colours from values/colors.xml, drawables from drawable/*.xml.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        private Resources()
        {
        }

        public static Resources System { get; } = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        public Theme NewTheme() => new Theme();

        /// <summary>
        /// The colour of a colour resource (ARGB); an unknown id gives black, a missing colour
        /// throws as on the device.
        /// </summary>
        public Color GetColor(int id)
        {
            if (ResourceTable.Lookup(id) is not { Kind: "Color" } entry)
            {
                throw new NotFoundException($"Resource ID #0x{id:x}");
            }

            var value = ResourceTable.GetColorValue(entry.Name);
            while (value != null && value.StartsWith("@color/", StringComparison.Ordinal))
            {
                value = ResourceTable.GetColorValue(value.Substring(7));
            }

            return value == null ? Color.Black : Color.ParseColor(value);
        }

        public Color GetColor(int id, Theme? theme) => GetColor(id);

        public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(GetColor(id));

        /// <summary>
        /// A new drawable from drawable/&lt;name&gt;.xml: a layer-list gives a LayerDrawable of its
        /// items (with their ids), a shape a GradientDrawable; other ids give a plain drawable.
        /// </summary>
        public Drawable? GetDrawable(int id)
        {
            var doc = ResourceTable.GetXml(id);
            return doc == null ? new Drawable { ResourceId = id } : Drawable.FromXml(doc.Root!, id);
        }

        public Drawable? GetDrawable(int id, Theme? theme) => GetDrawable(id);

        public string GetString(int id) => ResourceTable.Lookup(id)?.Name ?? string.Empty;

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// The theme: custom views read their layout attributes through it.
        /// </summary>
        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(IAttributeSet? set, int[] attrs, int defStyleAttr, int defStyleRes)
            {
                return new TypedArray(set, attrs);
            }

            public TypedArray ObtainStyledAttributes(IAttributeSet? set, int[] attrs) => new TypedArray(set, attrs);
        }
    }

    public class Configuration : Java.Lang.Object
    {
    }

    /// <summary>
    /// The values of a styleable's attributes in one layout element, by index.
    /// </summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly IAttributeSet? _set;
        private readonly int[] _attrs;

        internal TypedArray(IAttributeSet? set, int[] attrs)
        {
            _set = set;
            _attrs = attrs;
        }

        private string? Raw(int index)
        {
            if (_set == null || index < 0 || index >= _attrs.Length)
            {
                return null;
            }

            var name = ResourceTable.Lookup(_attrs[index])?.Name;
            return name == null ? null : _set.GetAttributeValue(null, name);
        }

        public int Length() => _attrs.Length;

        public bool HasValue(int index) => Raw(index) != null;

        public string? GetString(int index) => Raw(index);

        public bool GetBoolean(int index, bool defValue) => bool.TryParse(Raw(index), out var b) ? b : defValue;

        public int GetInt(int index, int defValue) => int.TryParse(Raw(index), out var i) ? i : defValue;

        public int GetResourceId(int index, int defValue)
        {
            var id = ResourceTable.Resolve(Raw(index));
            return id != 0 ? id : defValue;
        }

        public int GetColor(int index, int defValue)
        {
            var raw = Raw(index);
            var id = ResourceTable.Resolve(raw);
            if (id != 0) return Resources.System.GetColor(id).ToArgb();
            return raw != null && raw.StartsWith("#", StringComparison.Ordinal) ? Color.ParseColor(raw).ToArgb() : defValue;
        }

        public void Recycle()
        {
        }
    }

    /// <summary>
    /// A colour for every state; here one colour.
    /// </summary>
    public class ColorStateList : Java.Lang.Object
    {
        private ColorStateList(int color)
        {
            DefaultColor = color;
        }

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Color color) => new ColorStateList(color.ToArgb());

        public static ColorStateList ValueOf(int color) => new ColorStateList(color);
    }

    /// <summary>
    /// The app's assets: none are shipped here, so font assets fall back to the default font.
    /// </summary>
    public sealed class AssetManager : Java.Lang.Object
    {
        private AssetManager()
        {
        }

        public static AssetManager Instance { get; } = new AssetManager();
    }
}
