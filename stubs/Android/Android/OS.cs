// Stand-in for Android.OS: Bundle, the UI thread's Looper and Handler, and the build version (settable by the host).
using System.Collections.Concurrent;

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }

    /// <summary>
    /// Saved state and intent extras: values by key.
    /// </summary>
    public class Bundle : Java.Lang.Object, IParcelable
    {
        internal readonly Dictionary<string, object?> Values = new Dictionary<string, object?>();

        public Bundle()
        {
        }

        public Bundle(Bundle? other)
        {
            if (other != null)
            {
                foreach (var pair in other.Values)
                {
                    Values[pair.Key] = pair.Value;
                }
            }
        }

        public bool ContainsKey(string key) => Values.ContainsKey(key);

        public void PutString(string key, string? value) => Values[key] = value;

        public void PutBoolean(string key, bool value) => Values[key] = value;

        public void PutInt(string key, int value) => Values[key] = value;

        public void PutLong(string key, long value) => Values[key] = value;

        public void PutParcelable(string key, IParcelable? value) => Values[key] = value;

        public string? GetString(string key) => GetString(key, null);

        public string? GetString(string key, string? defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public bool GetBoolean(string key) => GetBoolean(key, false);

        public bool GetBoolean(string key, bool defaultValue) => Values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;

        public int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public long GetLong(string key, long defaultValue = 0) => Values.TryGetValue(key, out var v) && v is long l ? l : defaultValue;

        public Java.Lang.Object? GetParcelable(string key) => Values.TryGetValue(key, out var v) ? v as Java.Lang.Object : null;

        public object? Get(string key) => Values.TryGetValue(key, out var v) ? v : null;
    }

    /// <summary>
    /// The device's one UI thread: a queue of messages, each run when due. The thread that pumps
    /// it (<see cref="Android.Stub.Device.Pump"/>) is the UI thread.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private readonly List<(DateTime Due, long Seq, Action Action, object? Token)> _queue = new List<(DateTime, long, Action, object?)>();
        private long _seq;

        private Looper()
        {
        }

        public static Looper MainLooper { get; } = new Looper();

        /// <summary>
        /// The UI thread's managed id; set when the device starts.
        /// </summary>
        public int ThreadId { get; internal set; } = Environment.CurrentManagedThreadId;

        public bool IsCurrentThread => Environment.CurrentManagedThreadId == ThreadId;

        internal void Enqueue(Action action, long delayMillis, object? token)
        {
            lock (_queue)
            {
                _queue.Add((DateTime.UtcNow.AddMilliseconds(Math.Max(0, delayMillis)), _seq++, action, token));
            }
        }

        internal void Remove(object? token)
        {
            lock (_queue)
            {
                _queue.RemoveAll(m => token == null || ReferenceEquals(m.Token, token));
            }
        }

        /// <summary>
        /// The time the next message is due, or null when the queue is empty.
        /// </summary>
        public DateTime? NextDue
        {
            get
            {
                lock (_queue)
                {
                    return _queue.Count == 0 ? null : _queue.Min(m => m.Due);
                }
            }
        }

        /// <summary>
        /// Runs one due message; false when none is due.
        /// </summary>
        public bool RunOne()
        {
            Action action;
            lock (_queue)
            {
                var now = DateTime.UtcNow;
                var due = _queue.Where(m => m.Due <= now).OrderBy(m => m.Due).ThenBy(m => m.Seq).ToList();
                if (due.Count == 0)
                {
                    return false;
                }

                _queue.Remove(due[0]);
                action = due[0].Action;
            }

            action();
            return true;
        }
    }

    /// <summary>
    /// Posts work onto the UI thread's looper.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            Looper.MainLooper.Enqueue(action, 0, this);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.MainLooper.Enqueue(action, delayMillis, this);
            return true;
        }

        public override void Dispose()
        {
            Looper.MainLooper.Remove(this);
        }
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }

    /// <summary>
    /// Build.VERSION_CODES, the API levels by name, as the app reads them.
    /// </summary>
    public static class VersionCodes
    {
        public const int Lollipop = 21;
        public const int M = 23;
        public const int O = 26;
        public const int P = 28;
        public const int S = 31;
        public const int Tiramisu = 33;
    }

    public static class Build
    {
        public static string Manufacturer { get; set; } = "Stand-in";

        public static string Model { get; set; } = "Device";

        public static class VERSION
        {
            /// <summary>
            /// The device's API level; the host may set it.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;

            public static string Release { get; set; } = "14";
        }
    }
}
