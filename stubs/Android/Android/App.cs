// Stand-in for Android.App (and Android.Manifest's permission names): the application, activities with their lifecycle, dialogs, services, alarms, notifications and pending intents; what the app shows the user outside its views is kept as output.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Stub;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
        Mutable = 0x02000000,
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
        Lights = 4,
        All = -1,
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string? Label { get; set; }

        public string? Icon { get; set; }

        public string? Theme { get; set; }
    }

    /// <summary>
    /// Declares an activity; the device reads MainLauncher, NoHistory and LaunchMode.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Label { get; set; }

        public string? Icon { get; set; }

        public string? Theme { get; set; }

        public string? Name { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public bool Exported { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string? Name { get; set; }

        public bool Exported { get; set; }

        public string? Permission { get; set; }
    }

    /// <summary>
    /// The intents an activity or service answers; the device matches deep links against the
    /// activities' filters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[]? Categories { get; set; }

        public string? DataScheme { get; set; }

        public string? DataHost { get; set; }

        public string? DataPathPrefix { get; set; }
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Action = action;
        }

        public string Action { get; }
    }

    /// <summary>
    /// The app object; the host makes it first (<see cref="Device.StartApplication"/>).
    /// </summary>
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        /// <summary>
        /// The running app; a bare context until the host starts the app.
        /// </summary>
        public static Context Context => Device.ApplicationInstance ?? (Context)BareContext.Instance;

        public override Context ApplicationContext => Context;

        public virtual void OnCreate()
        {
        }

        private sealed class BareContext : ContextWrapper
        {
            public static readonly BareContext Instance = new BareContext();
        }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    /// <summary>
    /// An activity: the device runs its lifecycle (OnCreate, OnStart, OnResume, ...) as it is
    /// started, covered, brought back and finished.
    /// </summary>
    public class Activity : ContextThemeWrapper
    {
        private View? _content;

        public Activity()
        {
            Window = new Window { DecorView = DecorView };
        }

        internal DecorView DecorView { get; } = new DecorView();

        public Intent Intent { get; set; } = new Intent();

        public Window Window { get; }

        public Application? Application => Device.ApplicationInstance;

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; internal set; }

        internal bool IsResumed { get; set; }

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent? ResultData { get; private set; }

        internal int RequestCodeFromCaller { get; set; } = -1;

        internal Activity? Caller { get; set; }

        public virtual void SetContentView(int layoutResId) => SetContentView(LayoutInflater.Inflate(layoutResId, null, false));

        public virtual void SetContentView(View view)
        {
            if (_content != null) DecorView.RemoveView(_content);
            _content = view;
            DecorView.AddView(view);
        }

        public T? FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);

        public View? FindViewById(int id) => DecorView.FindViewById(id);

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Enqueue(action, 0, null);
        }

        public virtual void Finish() => Device.FinishActivity(this);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent? data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(intent, this, requestCode);

        public void StartActivityForResult(Type type, int requestCode) => StartActivityForResult(new Intent(this, type), requestCode);

        public virtual void OnBackPressed() => Finish();

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        protected internal virtual void OnCreate(Bundle? savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnNewIntent(Intent? intent)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent? data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    /// <summary>
    /// A dialog window: shown on top of the activity until dismissed.
    /// </summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Window Window { get; } = new Window();

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        internal View? ContentView { get; set; }

        public event EventHandler? DismissEvent;

        public event EventHandler? CancelEvent;

        public void SetContentView(View view) => ContentView = view;

        public void SetCancelable(bool cancelable) => Cancelable = cancelable;

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            Device.ShowDialog(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Device.HideDialog(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
            OnDismissed?.Invoke();
        }

        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        internal Action? OnDismissed { get; set; }

        internal virtual string Title => string.Empty;
    }

    /// <summary>
    /// A service; the device makes it when a push or work arrives for it.
    /// </summary>
    public class Service : ContextWrapper
    {
        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }

    /// <summary>
    /// An intent to run later for the app: an activity start or a broadcast.
    /// </summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent, int requestCode, bool broadcast)
        {
            Intent = intent;
            RequestCode = requestCode;
            IsBroadcast = broadcast;
        }

        public Intent Intent { get; }

        public int RequestCode { get; }

        public bool IsBroadcast { get; }

        /// <summary>
        /// The context and flags are ignored, and a new pending intent is always returned. On
        /// Android, NoCreate can give null when no matching one exists, a matching pending intent
        /// is reused, and UpdateCurrent or CancelCurrent change or replace it.
        /// </summary>
        public static PendingIntent GetActivity(Context? context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(new Intent(intent), requestCode, false);

        /// <summary>
        /// As in GetActivity, the context and flags are ignored here, and a new pending intent is
        /// always made.
        /// </summary>
        public static PendingIntent GetBroadcast(Context? context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(new Intent(intent), requestCode, true);

        /// <summary>
        /// Runs the intent: an activity start, or a broadcast to its receiver. The system sends
        /// it, so an activity that cannot be started is reported as output, not thrown at the app.
        /// </summary>
        public void Send()
        {
            if (IsBroadcast)
            {
                Device.SendBroadcast(Intent);
                return;
            }

            try
            {
                Device.StartActivity(Intent, null, null);
            }
            catch (ActivityNotFoundException e)
            {
                Device.Output("system", e.Message);
            }
        }
    }

    /// <summary>
    /// Alarms the app set; the host fires the due ones (<see cref="Device.FireDueAlarms"/>).
    /// </summary>
    public sealed class AlarmManager : Java.Lang.Object
    {
        private AlarmManager()
        {
        }

        public static AlarmManager Instance { get; } = new AlarmManager();

        internal List<(AlarmType Type, long TriggerAtMillis, PendingIntent Operation)> Alarms { get; } = new List<(AlarmType, long, PendingIntent)>();

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            lock (Alarms)
            {
                // An earlier alarm is replaced only when the request code and component type
                // match. Android compares the whole intent (action, data, type, component and
                // categories) along with the request code, so here two intents that differ only in
                // action replace each other, but on Android they do not.
                Alarms.RemoveAll(a => a.Operation.RequestCode == operation.RequestCode && a.Operation.Intent.ComponentType == operation.Intent.ComponentType);
                Alarms.Add((type, triggerAtMillis, operation));
            }

            Device.Output("alarm", $"set for {DateTimeOffset.FromUnixTimeMilliseconds(triggerAtMillis):u} -> {operation.Intent}");
        }

        public void Cancel(PendingIntent operation)
        {
            lock (Alarms)
            {
                Alarms.RemoveAll(a => a.Operation.RequestCode == operation.RequestCode && a.Operation.Intent.ComponentType == operation.Intent.ComponentType);
            }
        }
    }

    public class Notification : Java.Lang.Object
    {
        public string? ChannelId { get; set; }

        public string? Title { get; set; }

        public string? Text { get; set; }

        public IList<string> Lines { get; } = new List<string>();

        public int SmallIcon { get; set; }

        public PendingIntent? ContentIntent { get; set; }

        public override string ToString() => $"{Title}: {Text}{(Lines.Count > 0 ? " [" + string.Join(" | ", Lines) + "]" : string.Empty)}";
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        public string? Description { get; set; }

        public bool LightsEnabled { get; private set; }

        public bool VibrationEnabled { get; private set; }

        public void EnableLights(bool lights) => LightsEnabled = lights;

        public void EnableVibration(bool vibration) => VibrationEnabled = vibration;
    }

    /// <summary>
    /// The notifications on show, by id; each post and cancel is also output.
    /// </summary>
    public sealed class NotificationManager : Java.Lang.Object
    {
        private NotificationManager()
        {
        }

        public static NotificationManager Instance { get; } = new NotificationManager();

        public Dictionary<int, Notification> Active { get; } = new Dictionary<int, Notification>();

        public Dictionary<string, NotificationChannel> Channels { get; } = new Dictionary<string, NotificationChannel>();

        /// <summary>
        /// Whether the user lets the app notify; the host may turn it off.
        /// </summary>
        public bool NotificationsEnabled { get; set; } = true;

        public bool AreNotificationsEnabled() => NotificationsEnabled;

        /// <summary>
        /// The channel is stored whole, replacing any channel with the same id. Android keeps an
        /// existing channel and updates only some of its settings, such as its name and
        /// description.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) => Channels[channel.Id] = channel;

        public void Notify(int id, Notification notification)
        {
            lock (Active) Active[id] = notification;
            Device.Output("notification", $"#{id} {notification}");
        }

        public void Cancel(int id)
        {
            bool removed;
            lock (Active) removed = Active.Remove(id);
            if (removed) Device.Output("notification", $"#{id} cancelled");
        }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        }
    }
}
