// Stand-in for the device itself: the host-facing API that starts the app, runs its UI thread, shows the screen as text and plays the user's actions, alarms and pushes.
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Stub
{
    /// <summary>
    /// The root view of an activity's window.
    /// </summary>
    public sealed class DecorView : FrameLayout
    {
        public DecorView() : base(null)
        {
        }
    }

    /// <summary>
    /// The device: what Android does for the app, driven by a host. The thread that calls
    /// <see cref="StartApplication"/> becomes the UI thread and must pump it
    /// (<see cref="Pump"/>, <see cref="Wait"/>, <see cref="Settle"/>).
    /// </summary>
    public static class Device
    {
        private static readonly List<Activity> Activities = new List<Activity>();
        private static readonly List<Dialog> Dialogs = new List<Dialog>();
        private static readonly List<(string Kind, string Text)> Outputs = new List<(string, string)>();
        private static bool _layoutRequested;
        private static View? _focused;
        private static (Activity Activity, int RequestCode)? _pendingPick;

        /// <summary>
        /// The app's package name.
        /// </summary>
        public static string PackageName { get; set; } = "se.ul.app";

        /// <summary>
        /// Whether Android.Util.Log lines are written to standard error.
        /// </summary>
        public static bool LogToConsole { get; set; }

        /// <summary>
        /// Other apps installed on the device, by package name.
        /// </summary>
        public static HashSet<string> InstalledPackages { get; } = new HashSet<string>();

        /// <summary>
        /// The phone book: contact row id to phone number.
        /// </summary>
        public static Dictionary<string, string> Contacts { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Google Play services' availability code (0: success).
        /// </summary>
        public static int PlayServicesStatus { get; set; }

        /// <summary>
        /// Makes the Play Integrity token for a request hash; the default answers a plain token
        /// naming the hash.
        /// </summary>
        public static Func<string?, string> IntegrityToken { get; set; } = hash => "integrity-token:" + hash;

        /// <summary>
        /// The device's push registration token, given to the app's messaging service.
        /// </summary>
        public static string PushToken { get; set; } = "push-token";

        public static Application? ApplicationInstance { get; private set; }

        public static Activity? CurrentActivity
        {
            get
            {
                lock (Activities) return Activities.LastOrDefault(a => !a.IsFinishing);
            }
        }

        /// <summary>
        /// Raised for each line of output (toast, notification, browser, dialer, ...).
        /// </summary>
        public static event EventHandler<string>? OutputWritten;

        /// <summary>
        /// Every line of output so far, oldest first.
        /// </summary>
        public static IReadOnlyList<(string Kind, string Text)> OutputLog
        {
            get
            {
                lock (Outputs) return Outputs.ToList();
            }
        }

        /// <summary>
        /// Keeps one line of what the app shows the user outside its views.
        /// </summary>
        public static void Output(string kind, string text)
        {
            lock (Outputs) Outputs.Add((kind, text));
            OutputWritten?.Invoke(null, $"{kind}: {text}");
        }

        /// <summary>
        /// Makes the UI thread of the calling thread, then the app's [Application] class from the
        /// assembly, and runs its OnCreate.
        /// </summary>
        public static Application StartApplication(Assembly appAssembly)
        {
            Looper.MainLooper.ThreadId = Environment.CurrentManagedThreadId;
            var context = new LooperSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(context);
            Microsoft.Maui.ApplicationModel.MainThread.SetMainThreadContext(context);
            RuntimeHelpers(appAssembly);

            var type = appAssembly.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null)
                ?? throw new InvalidOperationException("No [Application] class in " + appAssembly.GetName().Name);
            var withHandle = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) });
            var app = withHandle != null
                ? (Application)withHandle.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                : (Application)Activator.CreateInstance(type, true)!;
            ApplicationInstance = app;
            app.OnCreate();
            return app;
        }

        private static void RuntimeHelpers(Assembly appAssembly)
        {
            // Runs the app assembly's module initializer, which registers its Resource class.
            System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(appAssembly.ManifestModule.ModuleHandle);
        }

        /// <summary>
        /// Starts the activity marked MainLauncher, as the launcher icon does.
        /// </summary>
        public static void LaunchMainActivity()
        {
            var app = ApplicationInstance ?? throw new InvalidOperationException("Start the application first.");
            var type = app.GetType().Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("No MainLauncher activity.");
            StartActivity(new Intent(app, type) { Action = Intent.ActionMain }, app, null);
        }

        /// <summary>
        /// Runs the UI thread's due messages; returns how many ran.
        /// </summary>
        public static int Pump(int maxMessages = 10000)
        {
            var ran = 0;
            while (ran < maxMessages && Looper.MainLooper.RunOne())
            {
                ran++;
            }

            return ran;
        }

        /// <summary>
        /// Pumps the UI thread for the given time, as the device runs while the user waits.
        /// </summary>
        public static void Wait(TimeSpan time)
        {
            var end = DateTime.UtcNow + time;
            while (DateTime.UtcNow < end)
            {
                Pump();
                var next = Looper.MainLooper.NextDue;
                var sleep = next == null ? end - DateTime.UtcNow : next.Value - DateTime.UtcNow;
                sleep = TimeSpan.FromMilliseconds(Math.Clamp(sleep.TotalMilliseconds, 1, 20));
                Thread.Sleep(sleep);
            }

            Pump();
        }

        /// <summary>
        /// Pumps until no message has run for <paramref name="quiet"/>, or <paramref name="max"/>
        /// has passed: lets network calls finish and their results reach the screen.
        /// </summary>
        public static void Settle(TimeSpan quiet, TimeSpan max)
        {
            var end = DateTime.UtcNow + max;
            var lastWork = DateTime.UtcNow;
            while (DateTime.UtcNow < end && DateTime.UtcNow - lastWork < quiet)
            {
                if (Pump() > 0)
                {
                    lastWork = DateTime.UtcNow;
                }
                else
                {
                    Thread.Sleep(5);
                }
            }
        }

        internal static void Post(Action action) => Looper.MainLooper.Enqueue(action, 0, null);

        /// <summary>
        /// Asks for a layout pass: recycler views fill from their adapters, then the
        /// global-layout listeners run.
        /// </summary>
        internal static void RequestLayout()
        {
            if (_layoutRequested) return;
            _layoutRequested = true;
            Post(LayoutPass);
        }

        private static void LayoutPass()
        {
            _layoutRequested = false;
            foreach (var root in Roots())
            {
                LayoutTree(root);
            }

            ViewTreeObserver.Instance.DispatchGlobalLayout();
        }

        private static void LayoutTree(View view)
        {
            if (view.Visibility == ViewStates.Gone) return;
            if (view is ILaidOut laidOut) laidOut.Layout();
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children.ToList())
                {
                    LayoutTree(child);
                }
            }
        }

        /// <summary>
        /// The roots on screen, bottom first: the top activity's window, then the dialogs.
        /// </summary>
        private static List<View> Roots()
        {
            var roots = new List<View>();
            var activity = CurrentActivity;
            if (activity != null) roots.Add(activity.DecorView);
            lock (Dialogs)
            {
                roots.AddRange(Dialogs.Where(d => d.ContentView != null).Select(d => d.ContentView!));
            }

            return roots;
        }

        internal static void SetFocus(View? view)
        {
            var old = _focused;
            _focused = view;
            old?.SetFocused(false);
            view?.SetFocused(true);
        }

        internal static void ShowDialog(Dialog dialog)
        {
            lock (Dialogs) Dialogs.Add(dialog);
            RequestLayout();
        }

        internal static void HideDialog(Dialog dialog)
        {
            lock (Dialogs) Dialogs.Remove(dialog);
            RequestLayout();
        }

        /// <summary>
        /// Starts what an intent names: an app activity (posted to the UI thread, as Android
        /// does), a deep link into the app, or another app (browser, dialer, mail, contacts),
        /// which is kept as output.
        /// </summary>
        internal static void StartActivity(Intent intent, Context? from, int? requestCode)
        {
            var type = intent.ComponentType ?? FindDeepLinkActivity(intent);
            if (type == null)
            {
                StartOtherApp(intent, from as Activity, requestCode);
                return;
            }

            if (!typeof(Activity).IsAssignableFrom(type))
            {
                throw new ActivityNotFoundException($"Unable to find explicit activity class {type.FullName}");
            }

            Post(() => Launch(type, intent, from as Activity, requestCode ?? -1));
        }

        private static Type? FindDeepLinkActivity(Intent intent)
        {
            var uri = intent.Data;
            if (intent.Action != Intent.ActionView || uri == null || ApplicationInstance == null) return null;
            return ApplicationInstance.GetType().Assembly.GetTypes().FirstOrDefault(t =>
                t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.DataScheme == uri.Scheme && (f.DataHost == null || f.DataHost == uri.Host)));
        }

        private static void StartOtherApp(Intent intent, Activity? from, int? requestCode)
        {
            switch (intent.Action)
            {
                case Intent.ActionDial:
                case Intent.ActionCall:
                    Output("dialer", intent.DataString ?? string.Empty);
                    break;
                case Intent.ActionSend:
                case Intent.ActionSendto:
                    var to = intent.Extras.Get(Intent.ExtraEmail) is string[] addresses ? string.Join(",", addresses) : intent.DataString;
                    Output("mail", $"to={to} subject={intent.GetStringExtra(Intent.ExtraSubject)} text={intent.GetStringExtra(Intent.ExtraText)}");
                    break;
                case Intent.ActionPick:
                    if (from != null && requestCode != null) _pendingPick = (from, requestCode.Value);
                    Output("contacts", "pick a contact");
                    break;
                case Intent.ActionView when intent.Data?.Scheme == "tel":
                    Output("dialer", intent.DataString ?? string.Empty);
                    break;
                case Intent.ActionView when intent.Data?.Scheme is "http" or "https":
                    Output("browser", intent.DataString ?? string.Empty);
                    break;
                default:
                    if (intent.Package != null && !InstalledPackages.Contains(intent.Package))
                    {
                        throw new ActivityNotFoundException("No Activity found to handle " + intent);
                    }

                    Output("app", intent.ToString());
                    break;
            }
        }

        private static void Launch(Type type, Intent intent, Activity? caller, int requestCode)
        {
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            Activity? existing;
            lock (Activities) existing = Activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            var top = CurrentActivity;
            var reuse = existing != null && (attribute?.LaunchMode is Android.Content.PM.LaunchMode.SingleTask or Android.Content.PM.LaunchMode.SingleInstance
                || ((intent.Flags & ActivityFlags.ClearTop) != 0)
                || (existing == top && (attribute?.LaunchMode == Android.Content.PM.LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0)));

            if (reuse)
            {
                List<Activity> above;
                lock (Activities) above = Activities.Skip(Activities.IndexOf(existing!) + 1).Where(a => !a.IsFinishing).ToList();
                foreach (var activity in Enumerable.Reverse(above))
                {
                    Destroy(activity);
                }

                if (existing!.IsResumed) Pause(existing);
                existing.OnNewIntent(intent);
                if (above.Count > 0)
                {
                    existing.OnRestart();
                    existing.OnStart();
                }

                Resume(existing);
                return;
            }

            if (top != null && top.IsResumed) Pause(top);
            var created = (Activity)Activator.CreateInstance(type)!;
            created.Intent = intent;
            created.Caller = caller;
            created.RequestCodeFromCaller = requestCode;
            lock (Activities) Activities.Add(created);
            created.OnCreate(null);
            if (created.IsFinishing)
            {
                Destroy(created);
                if (top != null && !top.IsResumed && !top.IsFinishing) Resume(top);
                return;
            }

            created.OnStart();
            Resume(created);
            if (top != null && !top.IsFinishing)
            {
                top.OnStop();
                if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    top.IsFinishing = true;
                    Destroy(top);
                }
            }
        }

        private static void Pause(Activity activity)
        {
            activity.IsResumed = false;
            activity.OnPause();
        }

        private static void Resume(Activity activity)
        {
            activity.OnResume();
            activity.IsResumed = true;
            RequestLayout();
        }

        private static void Destroy(Activity activity)
        {
            activity.IsFinishing = true;
            if (activity.IsResumed) Pause(activity);
            activity.OnStop();
            activity.OnDestroy();
            activity.IsDestroyed = true;
            lock (Activities) Activities.Remove(activity);
        }

        /// <summary>
        /// Finishes an activity after the current message: the one below comes back, with the
        /// result when it started the finished one for a result.
        /// </summary>
        internal static void FinishActivity(Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            Post(() =>
            {
                if (activity.IsDestroyed) return;
                var wasResumed = activity.IsResumed;
                Destroy(activity);
                var below = CurrentActivity;
                if (below == null || !wasResumed) return;
                if (activity.Caller == below && activity.RequestCodeFromCaller >= 0)
                {
                    below.OnActivityResult(activity.RequestCodeFromCaller, activity.ResultCode, activity.ResultData);
                }

                below.OnRestart();
                below.OnStart();
                Resume(below);
            });
        }

        internal static void SendBroadcast(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null || !typeof(BroadcastReceiver).IsAssignableFrom(type)) return;
            var receiver = (BroadcastReceiver)Activator.CreateInstance(type)!;
            receiver.OnReceive(ApplicationInstance, intent);
        }

        // ---- the user's actions ----

        /// <summary>
        /// The n-th visible view with this id name (0 first; the top dialog first), or null.
        /// </summary>
        public static View? FindView(string idName, int n = 0)
        {
            var id = IdOf(idName);
            return id == 0 ? null : Enumerable.Reverse(Roots()).SelectMany(root => FindVisible(root, id)).Skip(n).FirstOrDefault();
        }

        /// <summary>
        /// An id by name: the app's ("payButton"), the platform's ("android:button1"), or a number.
        /// </summary>
        private static int IdOf(string idName)
        {
            if (idName.StartsWith("android:", StringComparison.Ordinal))
            {
                var field = typeof(Android.Resource.Id).GetField(idName.Substring(8), BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                return field == null ? 0 : (int)field.GetValue(null)!;
            }

            var id = ResourceTable.GetId("Id", idName);
            return id != 0 || int.TryParse(idName, out id) ? id : 0;
        }

        private static string? NameOf(int id)
        {
            var field = typeof(Android.Resource.Id).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => (int)f.GetValue(null)! == id);
            return field != null ? "android:" + field.Name.ToLowerInvariant() : ResourceTable.IdName(id) ?? (id > 0 ? id.ToString() : null);
        }

        private static IEnumerable<View> FindVisible(View view, int id)
        {
            if (view.Visibility != ViewStates.Visible || view.HiddenByBehavior) return Enumerable.Empty<View>();
            if (view.Id == id) return new[] { view };
            return view is ViewGroup group ? group.Children.SelectMany(child => FindVisible(child, id)) : Enumerable.Empty<View>();
        }

        private static View Require(string idName, int n = 0) => FindView(idName, n) ?? throw new ArgumentException($"No visible view '{idName}'" + (n > 0 ? $" number {n}." : "."));

        /// <summary>
        /// Taps a view: a touch (down, up) to the view and the recycler views it sits in, then a
        /// click on it or its nearest clickable parent. Disabled views ignore the tap.
        /// </summary>
        public static void Tap(string idName, int n = 0) => Tap(Require(idName, n));

        public static void Tap(View view)
        {
            if (!view.Enabled) return;
            var touched = false;
            foreach (var e in new[] { MotionEventActions.Down, MotionEventActions.Up })
            {
                touched |= DispatchTouch(view, e);
            }

            if (touched) return;
            for (View? v = view; v != null; v = v.Parent)
            {
                if (v.HandlesClick || v is CompoundButton)
                {
                    if (v.Enabled) v.PerformClick();
                    return;
                }
            }
        }

        private static bool DispatchTouch(View view, MotionEventActions action)
        {
            for (View? v = view.Parent; v != null; v = v.Parent)
            {
                if (v is ITouchInterceptor interceptor && interceptor.InterceptTouch(view, action))
                {
                    return true;
                }
            }

            return view.DispatchTouchEvent(new MotionEvent(action, 1, 1));
        }

        /// <summary>
        /// Taps item <paramref name="position"/> of a recycler view.
        /// </summary>
        public static void TapItem(string recyclerIdName, int position)
        {
            var recycler = Require(recyclerIdName) as ViewGroup ?? throw new ArgumentException($"'{recyclerIdName}' holds no items.");
            var item = recycler.GetChildAt(position) ?? throw new ArgumentException($"'{recyclerIdName}' has no item {position}.");
            Tap(item);
        }

        /// <summary>
        /// Scrolls a recycler view by <paramref name="dy"/> pixels (items are 200 px high).
        /// </summary>
        public static void Scroll(string recyclerIdName, int dy)
        {
            var recycler = Require(recyclerIdName) as AndroidX.RecyclerView.Widget.RecyclerView ?? throw new ArgumentException($"'{recyclerIdName}' does not scroll.");
            recycler.ScrollBy(0, dy);
        }

        /// <summary>
        /// Types into a text field (focuses it and sets its text), or sets a date picker
        /// ("yyyy-MM-dd") or a time picker ("HH:mm").
        /// </summary>
        public static void Type(string idName, string text)
        {
            switch (Require(idName))
            {
                case TextView textView:
                    textView.RequestFocus();
                    textView.Text = text;
                    break;
                case DatePicker datePicker:
                    var date = DateTime.ParseExact(text, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    datePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    break;
                case TimePicker timePicker:
                    var time = TimeSpan.ParseExact(text, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture);
                    timePicker.Hour = time.Hours;
                    timePicker.Minute = time.Minutes;
                    break;
                default:
                    throw new ArgumentException($"'{idName}' takes no text.");
            }
        }

        /// <summary>
        /// Presses the keyboard's action key (Done, Search, ...) in a text field.
        /// </summary>
        public static void PressImeAction(string idName, Android.Views.InputMethods.ImeAction action)
        {
            var view = Require(idName) as TextView ?? throw new ArgumentException($"'{idName}' takes no text.");
            view.OnEditorAction(action);
        }

        /// <summary>
        /// Taps the visible marker with the given title on a map.
        /// </summary>
        public static void TapMarker(string idName, string title)
        {
            var map = (Require(idName) as Android.Gms.Maps.MapView ?? throw new ArgumentException($"'{idName}' is no map.")).Map;
            map.ClickMarker(map.Markers.FirstOrDefault(m => m.Visible && m.Title == title) ?? throw new ArgumentException($"No marker '{title}' on the map."));
        }

        /// <summary>
        /// The back key: closes the top dialog, else goes back in the top activity.
        /// </summary>
        public static void Back()
        {
            Dialog? dialog;
            lock (Dialogs) dialog = Dialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable) dialog.Cancel();
                return;
            }

            CurrentActivity?.OnBackPressed();
        }

        /// <summary>
        /// Follows a link in the web page on show, as the page would (a payment page sending the
        /// user back to the app's return address).
        /// </summary>
        public static void FollowLink(string url)
        {
            var page = Enumerable.Reverse(Roots()).Select(FindVisibleWebView).FirstOrDefault(v => v != null)
                       ?? throw new InvalidOperationException("No web page is shown.");
            page.Navigate(url);
        }

        private static Android.Webkit.WebView? FindVisibleWebView(View view) =>
            view.Visibility != ViewStates.Visible || view.HiddenByBehavior ? null
            : view as Android.Webkit.WebView ?? (view as ViewGroup)?.Children.Select(FindVisibleWebView).FirstOrDefault(v => v != null);

        /// <summary>
        /// Opens a link, as from another app: a deep link into the app or a web page.
        /// </summary>
        public static void Open(string uri)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
            StartActivity(intent, ApplicationInstance, null);
        }

        /// <summary>
        /// Picks the n-th contact (from 0, as put on the device) in the contact picker the app opened.
        /// </summary>
        public static void PickContact(int n)
        {
            if (_pendingPick is not { } pick) throw new InvalidOperationException("No contact picker is open.");
            var contactId = Contacts.Keys.ElementAtOrDefault(n) ?? throw new ArgumentException($"No contact number {n}.");
            _pendingPick = null;
            var data = new Intent().SetData(Android.Net.Uri.Parse("content://com.android.contacts/data/phones/" + contactId));
            Post(() => pick.Activity.OnActivityResult(pick.RequestCode, Result.Ok, data));
        }

        /// <summary>
        /// Taps a notification on show: runs its content intent.
        /// </summary>
        public static void TapNotification(int id)
        {
            Notification? notification;
            lock (NotificationManager.Instance.Active) NotificationManager.Instance.Active.TryGetValue(id, out notification);
            (notification?.ContentIntent ?? throw new ArgumentException($"No notification #{id} with an action.")).Send();
        }

        /// <summary>
        /// Fires the alarms that are due (all of them with <paramref name="all"/>): each one's
        /// pending intent runs.
        /// </summary>
        public static int FireDueAlarms(bool all = false)
        {
            var alarms = AlarmManager.Instance.Alarms;
            List<PendingIntent> due;
            lock (alarms)
            {
                var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                var fired = alarms.Where(a => all || a.TriggerAtMillis <= now).ToList();
                alarms.RemoveAll(fired.Contains);
                due = fired.Select(a => a.Operation).ToList();
            }

            foreach (var operation in due)
            {
                Output("alarm", "fired -> " + operation.Intent);
                Post(operation.Send);
            }

            return due.Count;
        }

        /// <summary>
        /// Delivers a push message with the given data to the app's messaging service, on a
        /// worker thread as Firebase does, pumping the UI thread until it is handled.
        /// </summary>
        public static void DeliverPush(IDictionary<string, string> data)
        {
            var service = CreateMessagingService();
            Run(() => service.OnMessageReceived(new Firebase.Messaging.RemoteMessage(data)));
        }

        /// <summary>
        /// Gives the app's messaging service a new registration token.
        /// </summary>
        public static void DeliverNewToken(string token)
        {
            PushToken = token;
            var service = CreateMessagingService();
            Run(() => service.OnNewToken(token));
        }

        private static Firebase.Messaging.FirebaseMessagingService CreateMessagingService()
        {
            var type = ApplicationInstance?.GetType().Assembly.GetTypes().FirstOrDefault(t => typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(t) && !t.IsAbstract)
                ?? throw new InvalidOperationException("The app has no messaging service.");
            var service = (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(type)!;
            service.OnCreate();
            return service;
        }

        private static void Run(Action work)
        {
            var task = Task.Run(work);
            while (!task.IsCompleted)
            {
                Pump();
                Thread.Sleep(1);
            }

            task.GetAwaiter().GetResult();
        }

        // ---- the screen as text ----

        /// <summary>
        /// The visible screen: the top activity's views, then each dialog's, one line a view
        /// (type, id name, text and state), indented by depth. Views without id or text that
        /// only hold others are left out, their children shown in their place.
        /// </summary>
        public static string DumpScreen()
        {
            var text = new StringBuilder();
            var activity = CurrentActivity;
            text.AppendLine($"== {activity?.GetType().Name ?? "(no activity)"}");
            if (activity != null) DumpView(activity.DecorView, 0, text);
            List<Dialog> dialogs;
            lock (Dialogs) dialogs = Dialogs.ToList();
            foreach (var dialog in dialogs)
            {
                text.AppendLine($"== dialog {dialog.Title}".TrimEnd());
                if (dialog.ContentView != null) DumpView(dialog.ContentView, 0, text);
            }

            return text.ToString();
        }

        private static void DumpView(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible || view.HiddenByBehavior) return;
            var idName = NameOf(view.Id);
            var state = view.Describe();
            var shown = idName != null || state.Length > 0 || view is not ViewGroup || view.HandlesClick;
            if (shown)
            {
                text.Append(' ', depth * 2).Append(view.GetType().Name);
                if (idName != null) text.Append(" #").Append(idName);
                if (state.Length > 0) text.Append(' ').Append(state);
                if (!view.Enabled) text.Append(" (disabled)");
                text.AppendLine();
            }

            if (view is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    DumpView(child, shown ? depth + 1 : depth, text);
                }
            }
        }
    }

    /// <summary>
    /// A view that fills itself in a layout pass (recycler views, pagers, maps).
    /// </summary>
    internal interface ILaidOut
    {
        void Layout();
    }

    /// <summary>
    /// A container that sees touches on its children first (a recycler view's item touch
    /// listeners); true when it consumed the touch.
    /// </summary>
    internal interface ITouchInterceptor
    {
        bool InterceptTouch(View target, MotionEventActions action);
    }

    /// <summary>
    /// Runs posted work (await continuations) on the UI thread's looper.
    /// </summary>
    internal sealed class LooperSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object? state) => Looper.MainLooper.Enqueue(() => d(state), 0, null);

        public override void Send(SendOrPostCallback d, object? state)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                d(state);
                return;
            }

            using var done = new ManualResetEventSlim();
            Post(_ =>
            {
                try
                {
                    d(state);
                }
                finally
                {
                    done.Set();
                }
            }, null);
            done.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
