// Stand-in for Android.Content: Context, Intent, shared preferences kept in a file under the device's data folder, broadcast receivers and the content resolver.
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Stub;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
    }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ClearTask = 0x00008000,
        NoHistory = 0x40000000,
    }

    public enum IntentUriType
    {
        None = 0,
        Scheme = 1,
    }

    /// <summary>
    /// The app's view of the device: services, resources, preferences and activity starts.
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string AccessibilityService = "accessibility";

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public virtual Resources Resources => Resources.System;

        public virtual Resources.Theme Theme => Resources.NewTheme();

        public virtual string PackageName => Device.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual AssetManager Assets => AssetManager.Instance;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Looper MainLooper => Looper.MainLooper;

        public virtual Java.Lang.Object? GetSystemService(string name)
        {
            return name switch
            {
                AlarmService => AlarmManager.Instance,
                NotificationService => NotificationManager.Instance,
                LayoutInflaterService => new Android.Views.LayoutInflater(this),
                InputMethodService => Android.Views.InputMethods.InputMethodManager.Instance,
                AccessibilityService => Android.Views.Accessibility.AccessibilityManager.Instance,
                _ => null,
            };
        }

        public virtual ISharedPreferences GetSharedPreferences(string? name, FileCreationMode mode)
        {
            return SharedPreferences.Open(name ?? PackageName);
        }

        public virtual void StartActivity(Intent intent)
        {
            Device.StartActivity(intent, this, null);
        }

        public virtual void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public virtual void SendBroadcast(Intent intent)
        {
            Device.SendBroadcast(intent);
        }

        public Drawable? GetDrawable(int id) => Resources.GetDrawable(id);

        public Color GetColor(int id) => Resources.GetColor(id);

        public string GetString(int id) => Resources.GetString(id);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        /// <summary>
        /// The base context is ignored, so every call answers with this stub's defaults. Android's
        /// ContextWrapper passes each call on to the base context.
        /// </summary>
        public ContextWrapper(Context? baseContext)
        {
        }
    }

    public interface IDialogInterface
    {
        void Dismiss();

        void Cancel();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    /// <summary>
    /// An intent: the component or action to start, its data and extras.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraCc = "android.intent.extra.CC";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent()
        {
        }

        public Intent(string? action)
        {
            Action = action;
        }

        public Intent(string? action, Android.Net.Uri? uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context? context, Type type)
        {
            ComponentType = type;
        }

        public Intent(Intent other)
        {
            // Categories and Selector are not copied, so a copied intent here starts with no
            // categories. Android's copy constructor copies both.
            Action = other.Action;
            Data = other.Data;
            ComponentType = other.ComponentType;
            Flags = other.Flags;
            Type = other.Type;
            Package = other.Package;
            Extras = new Bundle(other.Extras);
        }

        /// <summary>
        /// The class to start, for an explicit intent.
        /// </summary>
        public Type? ComponentType { get; set; }

        public string? Action { get; set; }

        public Android.Net.Uri? Data { get; set; }

        public string? DataString => Data?.ToString();

        public string? Type { get; set; }

        public string? Package { get; set; }

        public Intent? Selector { get; set; }

        public ActivityFlags Flags { get; set; }

        public ICollection<string> Categories { get; } = new List<string>();

        public Bundle Extras { get; private set; } = new Bundle();

        public Intent SetData(Android.Net.Uri? data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string? type)
        {
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetPackage(string? package)
        {
            Package = package;
            return this;
        }

        public Intent SetComponent(ComponentName? component)
        {
            ComponentType = component?.Type;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent PutExtra(string name, string? value) => Put(name, value);

        public Intent PutExtra(string name, string[]? value) => Put(name, value);

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, long value) => Put(name, value);

        private Intent Put(string name, object? value)
        {
            Extras.Values[name] = value;
            return this;
        }

        public bool HasExtra(string name) => Extras.Values.ContainsKey(name);

        public string? GetStringExtra(string name) => Extras.GetString(name);

        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);

        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);

        /// <summary>
        /// Parses an "intent:" URI (its #Intent;...;end fragment gives package, scheme and string
        /// extras) or any other URI as a view intent.
        /// </summary>
        public static Intent ParseUri(string uri, IntentUriType flags)
        {
            // The flags are ignored, and only package, scheme, action and S. string extras are
            // read. Other fragment keys that Android reads, such as component, category,
            // launchFlags and typed extras like i. or B., are skipped.
            var intent = new Intent(ActionView);
            var hash = uri.IndexOf("#Intent;", StringComparison.Ordinal);
            if (!uri.StartsWith("intent:", StringComparison.Ordinal) || hash < 0)
            {
                intent.Data = Android.Net.Uri.Parse(uri);
                return intent;
            }

            var data = uri.Substring("intent:".Length, hash - "intent:".Length);
            string? scheme = null;
            foreach (var part in uri.Substring(hash + "#Intent;".Length).Split(';'))
            {
                var eq = part.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }

                var key = part.Substring(0, eq);
                var value = System.Uri.UnescapeDataString(part.Substring(eq + 1));
                if (key == "package") intent.Package = value;
                else if (key == "scheme") scheme = value;
                else if (key == "action") intent.Action = value;
                else if (key.StartsWith("S.", StringComparison.Ordinal)) intent.PutExtra(key.Substring(2), value);
            }

            intent.Data = Android.Net.Uri.Parse(scheme == null ? data : scheme + ":" + data);
            return intent;
        }

        public override string ToString()
        {
            return $"Intent {{ {(ComponentType != null ? "cmp=" + ComponentType.Name : "act=" + Action)}{(Data != null ? " dat=" + Data : "")}{(Type != null ? " typ=" + Type : "")} }}";
        }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();

        bool Contains(string key);

        string? GetString(string key, string? defValue);

        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string? value);

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutLong(string key, long value);

        ISharedPreferencesEditor Remove(string key);

        ISharedPreferencesEditor Clear();

        bool Commit();

        void Apply();
    }

    /// <summary>
    /// One preferences file, &lt;data folder&gt;/shared_prefs/&lt;name&gt;.json, read when opened and
    /// written on each commit.
    /// </summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> Opened = new Dictionary<string, SharedPreferences>();
        private readonly string _path;
        private readonly Dictionary<string, JsonElement> _values;

        private SharedPreferences(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) ?? new Dictionary<string, JsonElement>()
                : new Dictionary<string, JsonElement>();
        }

        public static SharedPreferences Open(string name)
        {
            var folder = Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "shared_prefs");
            var path = Path.Combine(folder, name + ".json");
            lock (Opened)
            {
                if (!Opened.TryGetValue(path, out var prefs))
                {
                    Directory.CreateDirectory(folder);
                    prefs = new SharedPreferences(path);
                    Opened[path] = prefs;
                }

                return prefs;
            }
        }

        public bool Contains(string key)
        {
            lock (_values) return _values.ContainsKey(key);
        }

        /// <summary>
        /// A value stored under another JSON kind gives the default here, where Android throws
        /// ClassCastException for a preference of the wrong type.
        /// </summary>
        public string? GetString(string key, string? defValue) => Get(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defValue;

        public bool GetBoolean(string key, bool defValue) => Get(key, out var v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean() : defValue;

        public int GetInt(string key, int defValue) => Get(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defValue;

        public long GetLong(string key, long defValue) => Get(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt64() : defValue;

        private bool Get(string key, out JsonElement value)
        {
            lock (_values) return _values.TryGetValue(key, out value);
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _prefs;
            private readonly List<(string Key, object? Value, bool Remove)> _changes = new List<(string, object?, bool)>();
            private bool _clear;

            public Editor(SharedPreferences prefs)
            {
                _prefs = prefs;
            }

            public ISharedPreferencesEditor PutString(string key, string? value) => Change(key, value, value == null);

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Change(key, value, false);

            public ISharedPreferencesEditor PutInt(string key, int value) => Change(key, value, false);

            public ISharedPreferencesEditor PutLong(string key, long value) => Change(key, value, false);

            public ISharedPreferencesEditor Remove(string key) => Change(key, null, true);

            public ISharedPreferencesEditor Clear()
            {
                _clear = true;
                return this;
            }

            private ISharedPreferencesEditor Change(string key, object? value, bool remove)
            {
                _changes.Add((key, value, remove));
                return this;
            }

            public bool Commit()
            {
                // The file is written synchronously and the method always returns true. A failed
                // write throws here instead of giving false as on Android.
                lock (_prefs._values)
                {
                    if (_clear)
                    {
                        _prefs._values.Clear();
                    }

                    foreach (var (key, value, remove) in _changes)
                    {
                        if (remove)
                            _prefs._values.Remove(key);
                        else
                            _prefs._values[key] = JsonSerializer.SerializeToElement(value);
                    }

                    File.WriteAllText(_prefs._path, JsonSerializer.Serialize(_prefs._values));
                }

                return true;
            }

            /// <summary>
            /// Apply writes to disk at once on the calling thread. Android's Apply updates memory
            /// at once and writes to disk in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;

        public bool Exported { get; set; }
    }

    /// <summary>
    /// Receives broadcasts; the device calls <see cref="OnReceive"/> when one of its alarms fires.
    /// </summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context? context, Intent? intent);
    }

    /// <summary>
    /// The device's content providers: the phone numbers of the contacts the host put on the
    /// device (<see cref="Device.Contacts"/>), selected by "_id=?".
    /// </summary>
    public sealed class ContentResolver : Java.Lang.Object
    {
        private ContentResolver()
        {
        }

        public static ContentResolver Instance { get; } = new ContentResolver();

        public Android.Database.ICursor? Query(Android.Net.Uri uri, string[]? projection, string? selection, string[]? selectionArgs, string? sortOrder)
        {
            // The URI, projection and sort order are ignored, and the columns are always _id and
            // data1. Only a null selection, or "_id=?" with an argument, is understood; any other
            // selection gives no rows. Android instead passes the query to the provider named by
            // the URI.
            var rows = Device.Contacts
                .Where(c => selection == null || (selection == "_id=?" && selectionArgs != null && selectionArgs.Length > 0 && c.Key == selectionArgs[0]))
                .Select(c => new[] { c.Key, c.Value })
                .ToList();
            return new Android.Database.MatrixCursor(new[] { "_id", "data1" }, rows);
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }

        bool MoveToFirst();

        bool MoveToNext();

        int GetColumnIndex(string columnName);

        string? GetString(int columnIndex);

        void Close();
    }

    /// <summary>
    /// Rows held in memory.
    /// </summary>
    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] _columns;
        private readonly List<string[]> _rows;
        private int _position = -1;

        public MatrixCursor(string[] columns, List<string[]> rows)
        {
            _columns = columns;
            _rows = rows;
        }

        public int Count => _rows.Count;

        public bool MoveToFirst()
        {
            _position = 0;
            return _rows.Count > 0;
        }

        public bool MoveToNext() => ++_position < _rows.Count;

        public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);

        public string? GetString(int columnIndex) => _rows[_position][columnIndex];

        public void Close()
        {
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 0x10000,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode { get; set; }

        /// <summary>
        /// Android also puts the major version code in the upper 32 bits; here this is only
        /// VersionCode.
        /// </summary>
        public long LongVersionCode => VersionCode;

        public string? VersionName { get; set; }

        public string? PackageName { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    /// <summary>
    /// The installed packages: this app (version from AppInfo) and the apps the host says are
    /// installed (<see cref="Android.Stub.Device.InstalledPackages"/>).
    /// </summary>
    public sealed class PackageManager : Java.Lang.Object
    {
        private PackageManager()
        {
        }

        public static PackageManager Instance { get; } = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => GetPackageInfo(packageName, (Android.Content.PM.PackageInfoFlags)flags.Value);

        public PackageInfo GetPackageInfo(string packageName, Android.Content.PM.PackageInfoFlags flags)
        {
            if (packageName == Device.PackageName)
            {
                int.TryParse(Microsoft.Maui.ApplicationModel.AppInfo.BuildString, out var code);
                return new PackageInfo { PackageName = packageName, VersionCode = code, VersionName = Microsoft.Maui.ApplicationModel.AppInfo.VersionString };
            }

            if (Device.InstalledPackages.Contains(packageName))
            {
                // Every installed app other than this one reports version code 1 and name "1", not
                // its real version.
                return new PackageInfo { PackageName = packageName, VersionCode = 1, VersionName = "1" };
            }

            throw new NameNotFoundException(packageName);
        }

        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (Android.Content.PM.PackageInfoFlags)flags);

        /// <summary>
        /// An app handles the intent when the host lists its package as installed.
        /// </summary>
        public ResolveInfo? ResolveActivity(Intent intent, Android.Content.PM.PackageInfoFlags flags)
        {
            // Flags are ignored, and only an intent naming an installed package resolves, so an
            // intent with no package gives null here. Android matches implicit intents by action,
            // data and categories against every app's filters.
            return intent.Package != null && Device.InstalledPackages.Contains(intent.Package) ? new ResolveInfo() : null;
        }

        /// <summary>
        /// Package lookup flags as the API 33 overloads take them.
        /// </summary>
        public sealed class PackageInfoFlags : Java.Lang.Object
        {
            private PackageInfoFlags(long value)
            {
                Value = value;
            }

            public long Value { get; }

            public static PackageInfoFlags Of(long value) => new PackageInfoFlags(value);
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}
