// Stand-in for the platform part of MAUI Essentials (AppInfo, MainThread, Launcher, Permissions, FileSystem, SecureStorage, Connectivity, Geolocation, Share): the members the app calls, with plain working behaviour on the host.
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Text.Json;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>
    /// A permission the app needs was not granted.
    /// </summary>
    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A device feature the app needs (such as location) is switched off.
    /// </summary>
    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The installed app's version.
    /// </summary>
    public static class AppInfo
    {
        public static string VersionString { get; set; } = "1.0.0";

        /// <summary>
        /// The build number; the app parses it as an int.
        /// </summary>
        public static string BuildString { get; set; } = "1";
    }

    /// <summary>
    /// Runs code on the device's UI thread. The host registers that thread's context with
    /// <see cref="SetMainThreadContext"/>; until it does, the calling thread counts as the UI thread.
    /// </summary>
    public static class MainThread
    {
        private static SynchronizationContext? _context;
        private static int _threadId;

        public static void SetMainThreadContext(SynchronizationContext context)
        {
            _context = context;
            _threadId = Environment.CurrentManagedThreadId;
        }

        public static bool IsMainThread => _context == null || Environment.CurrentManagedThreadId == _threadId;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (_context == null || IsMainThread)
            {
                action();
            }
            else
            {
                _context.Post(_ => action(), null);
            }
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            return InvokeOnMainThreadAsync(() =>
            {
                action();
                return true;
            });
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            BeginInvokeOnMainThread(() =>
            {
                try
                {
                    completion.SetResult(func());
                }
                catch (Exception e)
                {
                    completion.SetException(e);
                }
            });
            return completion.Task;
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            return InvokeOnMainThreadAsync<Task>(funcTask).Unwrap();
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            return InvokeOnMainThreadAsync<Task<T>>(funcTask).Unwrap();
        }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Disabled = 2,
        Granted = 3,
        Restricted = 4,
        Limited = 5,
    }

    /// <summary>
    /// The app's permissions. Each starts Unknown; a request gets the user's answer, which the
    /// host sets with <see cref="SetAnswer{TPermission}"/> (the user allows unless told otherwise).
    /// </summary>
    public static class Permissions
    {
        private static readonly ConcurrentDictionary<Type, PermissionStatus> _statuses = new ConcurrentDictionary<Type, PermissionStatus>();
        private static readonly ConcurrentDictionary<Type, PermissionStatus> _answers = new ConcurrentDictionary<Type, PermissionStatus>();

        public abstract class BasePermission
        {
        }

        public class LocationWhenInUse : BasePermission
        {
        }

        public class LocationAlways : BasePermission
        {
        }

        public class PostNotifications : BasePermission
        {
        }

        public class ContactsRead : BasePermission
        {
        }

        public static void SetAnswer<TPermission>(PermissionStatus answer) where TPermission : BasePermission
            => _answers[typeof(TPermission)] = answer;

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission
            => Task.FromResult(_statuses.TryGetValue(typeof(TPermission), out var status) ? status : PermissionStatus.Unknown);

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission
        {
            var answer = _answers.TryGetValue(typeof(TPermission), out var set) ? set : PermissionStatus.Granted;
            _statuses[typeof(TPermission)] = answer;
            return Task.FromResult(answer);
        }
    }
}

namespace Microsoft.Maui.Devices.Sensors
{
    public enum GeolocationAccuracy
    {
        Default = 0,
        Lowest = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        Best = 5,
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; }

        public TimeSpan Timeout { get; }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Timestamp = DateTimeOffset.UtcNow;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public DateTimeOffset Timestamp { get; }
    }

    /// <summary>
    /// The device's position: the one set with <see cref="SetLocation"/>, else the environment
    /// variable PELVARA_LOCATION ("latitude,longitude"), else none (null).
    /// </summary>
    public static class Geolocation
    {
        private static Location? _location;
        private static Location? _lastKnown;

        public static void SetLocation(double latitude, double longitude) => _location = new Location(latitude, longitude);

        public static Task<Location?> GetLocationAsync(GeolocationRequest request)
        {
            var location = _location ?? FromEnvironment();
            if (location != null) _lastKnown = location;
            return Task.FromResult(location);
        }

        public static Task<Location?> GetLastKnownLocationAsync() => Task.FromResult(_lastKnown);

        private static Location? FromEnvironment()
        {
            var parts = (Environment.GetEnvironmentVariable("PELVARA_LOCATION") ?? string.Empty).Split(',');
            return parts.Length == 2
                && double.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var latitude)
                && double.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var longitude)
                ? new Location(latitude, longitude)
                : null;
        }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>
    /// Opens links in other apps (browser, Swish, payment pages): the device keeps each link it
    /// was asked to open so the host can show it.
    /// </summary>
    public static class Launcher
    {
        public static ConcurrentQueue<Uri> OpenedUris { get; } = new ConcurrentQueue<Uri>();

        public static Task<bool> OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task<bool> OpenAsync(Uri uri)
        {
            OpenedUris.Enqueue(uri);
            // Shown as an opened link is: the browser for a web page, else the app for its scheme (Swish).
            Android.Stub.Device.Output(uri.Scheme is "http" or "https" ? "browser" : "app", uri.ToString());
            return Task.FromResult(true);
        }
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string? Title { get; set; }

        public ShareFile? File { get; set; }
    }

    /// <summary>
    /// Sharing: the device keeps each request so the host can show it.
    /// </summary>
    public static class Share
    {
        public static ConcurrentQueue<ShareFileRequest> Requests { get; } = new ConcurrentQueue<ShareFileRequest>();

        public static Task RequestAsync(ShareFileRequest request)
        {
            Requests.Enqueue(request);
            // The share sheet, shown as text: the title and the file offered.
            Android.Stub.Device.Output("share", $"{request.Title}: {request.File?.FullPath}");
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Maui.Storage
{
    /// <summary>
    /// The app's folders. AppDataDirectory is the folder set with <see cref="SetAppDataDirectory"/>,
    /// else the environment variable PELVARA_DATA_DIR, else a folder under the temp folder.
    /// </summary>
    public static class FileSystem
    {
        private static string? _appDataDirectory;

        public static void SetAppDataDirectory(string path) => _appDataDirectory = path;

        public static string AppDataDirectory
        {
            get
            {
                var fromEnvironment = Environment.GetEnvironmentVariable("PELVARA_DATA_DIR");
                var path = _appDataDirectory
                    ?? (string.IsNullOrEmpty(fromEnvironment) ? Path.Combine(Path.GetTempPath(), "pelvara-data") : fromEnvironment);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string CacheDirectory
        {
            get
            {
                var path = Path.Combine(AppDataDirectory, "cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>
    /// Key/value storage kept in a JSON file in the app's data folder.
    /// </summary>
    public static class SecureStorage
    {
        private const string FileName = "securestorage.json";
        private static readonly object _lock = new object();

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, FileName);

        private static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        private static void Store(Dictionary<string, string> values) => File.WriteAllText(FilePath, JsonSerializer.Serialize(values));

        public static Task<string?> GetAsync(string key)
        {
            lock (_lock)
            {
                return Task.FromResult(Load().TryGetValue(key, out var value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (_lock)
            {
                var values = Load();
                values[key] = value;
                Store(values);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (_lock)
            {
                var values = Load();
                var removed = values.Remove(key);
                Store(values);
                return removed;
            }
        }

        public static void RemoveAll()
        {
            lock (_lock)
            {
                Store(new Dictionary<string, string>());
            }
        }
    }
}

namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4,
    }

    public enum ConnectionProfile
    {
        Unknown = 0,
        Bluetooth = 1,
        Cellular = 2,
        Ethernet = 3,
        WiFi = 4,
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> profiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = profiles;
        }

        public NetworkAccess NetworkAccess { get; }

        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    /// <summary>
    /// The host's network state, read from its network interfaces.
    /// </summary>
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkAccess.Internet : NetworkAccess.None;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.NetworkInterfaceType switch
                {
                    NetworkInterfaceType.Wireless80211 => ConnectionProfile.WiFi,
                    NetworkInterfaceType.Ethernet or NetworkInterfaceType.GigabitEthernet => ConnectionProfile.Ethernet,
                    _ => ConnectionProfile.Unknown,
                })
                .Distinct()
                .ToList();

        private static EventHandler<ConnectivityChangedEventArgs>? _connectivityChanged;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add
            {
                if (_connectivityChanged == null)
                {
                    NetworkChange.NetworkAvailabilityChanged += OnNetworkAvailabilityChanged;
                }
                _connectivityChanged += value;
            }
            remove
            {
                _connectivityChanged -= value;
                if (_connectivityChanged == null)
                {
                    NetworkChange.NetworkAvailabilityChanged -= OnNetworkAvailabilityChanged;
                }
            }
        }

        private static void OnNetworkAvailabilityChanged(object? sender, NetworkAvailabilityEventArgs e)
        {
            _connectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
        }
    }
}
