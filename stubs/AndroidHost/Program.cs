// Stand-in for the Android device: starts the app on the Android stand-in as the launcher does, plays the user's actions from standard input and prints the screen as text after each step.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using Android.OS;
using Android.Stub;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.AndroidHost
{
    /// <summary>
    /// The host. Arguments: <c>--data &lt;folder&gt;</c> (the app's data folder; a new folder is a
    /// first start), <c>--log</c> (the app's log to standard error), <c>--deny-location</c>, <c>--deny-contacts</c> (the
    /// user refuses the app's location or contacts request). Standard input takes one action
    /// a line; see <see cref="Usage"/>.
    /// </summary>
    public static class Program
    {
        private const string Usage = "tap <id> [n] | type <id> <text> | item <recycler id> <n> | scroll <recycler id> <pixels> | back | open <deep link> | push key=value ... | return | link <url in the web page> | token <push token> | tap notification <n> | contact <phone> | pick <n> | done <id> | marker <map id> <title> | alarm | wait <seconds> | quit";
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(300);
        private static readonly TimeSpan MaxStep = TimeSpan.FromSeconds(15);
        private static int _requestsInFlight;

        public static int Main(string[] args)
        {
            var data = Array.IndexOf(args, "--data");
            if (data >= 0 && data + 1 < args.Length)
            {
                Microsoft.Maui.Storage.FileSystem.SetAppDataDirectory(Path.GetFullPath(args[data + 1]));
            }

            Device.LogToConsole = args.Contains("--log");
            if (args.Contains("--deny-location")) Permissions.SetAnswer<Permissions.LocationWhenInUse>(PermissionStatus.Denied);
            if (args.Contains("--deny-contacts")) Permissions.SetAnswer<Permissions.ContactsRead>(PermissionStatus.Denied);
            Device.OutputWritten += (_, line) => Console.WriteLine("* " + line);
            DiagnosticListener.AllListeners.Subscribe(new HttpRequestCounter());

            // Standard input is read on its own thread, so the UI thread runs on while the user thinks.
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
                {
                    lines.Add(line.Trim());
                }

                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            Device.StartApplication(Assembly.Load("PELVARA.App.Droid"));
            Device.LaunchMainActivity();
            Step();
            while (true)
            {
                string? line = null;
                while (!lines.IsCompleted && !lines.TryTake(out line, 10))
                {
                    Device.Pump();
                }

                if (line == null || line == "quit")
                {
                    Console.Out.Flush();
                    Environment.Exit(0);
                }

                if (line.Length == 0) continue;
                if (Console.IsInputRedirected) Console.WriteLine("$ " + line);
                try
                {
                    Do(line);
                }
                catch (Exception e) when (e is ArgumentException or InvalidOperationException && e.TargetSite?.DeclaringType == typeof(Device))
                {
                    // The user's mistake (no such view, nothing to pick), not the app's: the app's own exceptions crash it, as on Android.
                    Console.WriteLine("! " + e.Message);
                }

                Step();
            }
        }

        /// <summary>
        /// Plays one action on the device.
        /// </summary>
        private static void Do(string line)
        {
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var arg = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "tap" when words.Length == 2:
                    Device.Tap(arg);
                    break;
                case "type" when words.Length >= 2:
                    Device.Type(arg, words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "item" when words.Length == 3 && int.TryParse(words[2], out var position):
                    Device.TapItem(arg, position);
                    break;
                case "scroll" when words.Length == 3 && int.TryParse(words[2], out var dy):
                    Device.Scroll(arg, dy);
                    break;
                case "back":
                    Device.Back();
                    break;
                case "open" when words.Length == 2:
                    Device.Open(arg);
                    break;
                case "tap" when words.Length == 3 && arg == "notification" && int.TryParse(words[2], out var notification):
                    Device.TapNotification(notification);
                    break;
                case "tap" when words.Length == 3 && int.TryParse(words[2], out var n):
                    Device.Tap(arg, n);
                    break;
                case "link" when words.Length == 2:
                    Device.FollowLink(arg);
                    break;
                case "token" when words.Length == 2:
                    Device.DeliverNewToken(arg);
                    break;
                case "return":
                    // The app the user was sent to last (Swish) brings them back through its callback link.
                    var callback = Microsoft.Maui.ApplicationModel.Launcher.OpenedUris.LastOrDefault() is { } opened
                        ? System.Web.HttpUtility.ParseQueryString(opened.Query)["callbackurl"] : null;
                    if (callback == null) Console.WriteLine("! No app to return from.");
                    else Device.Open(callback);
                    break;
                case "push":
                    Device.DeliverPush(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1)
                        .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : string.Empty));
                    break;
                case "contact" when words.Length == 2:
                    Device.Contacts[(Device.Contacts.Count + 1).ToString(CultureInfo.InvariantCulture)] = arg;
                    break;
                case "pick" when words.Length == 2 && int.TryParse(arg, out var contact):
                    Device.PickContact(contact);
                    break;
                case "done" when words.Length == 2:
                    Device.PressImeAction(arg, Android.Views.InputMethods.ImeAction.Done);
                    break;
                case "marker" when words.Length == 3:
                    Device.TapMarker(arg, words[2]);
                    break;
                case "alarm":
                    if (Device.FireDueAlarms() == 0) Console.WriteLine("! No alarm is due.");
                    break;
                case "wait" when words.Length == 2 && double.TryParse(arg, CultureInfo.InvariantCulture, out var seconds):
                    Device.Wait(TimeSpan.FromSeconds(seconds));
                    break;
                default:
                    Console.WriteLine("! " + Usage);
                    break;
            }
        }

        /// <summary>
        /// Lets the step's work finish (UI messages, timers due soon, background work, requests to
        /// the backend), then prints the screen.
        /// </summary>
        private static void Step()
        {
            var end = DateTime.UtcNow + MaxStep;
            var quietSince = DateTime.UtcNow;
            while (DateTime.UtcNow < end && DateTime.UtcNow - quietSince < Quiet)
            {
                ThreadPool.GetMaxThreads(out var workers, out _);
                ThreadPool.GetAvailableThreads(out var idle, out _);
                if (Device.Pump() > 0 || workers > idle || Volatile.Read(ref _requestsInFlight) > 0 || Looper.MainLooper.NextDue < DateTime.UtcNow + Quiet)
                {
                    quietSince = DateTime.UtcNow;
                }

                Thread.Sleep(5);
            }

            Console.Write(Device.DumpScreen());
        }

        /// <summary>
        /// Counts the app's HTTP requests under way, from the HTTP handler's diagnostic events.
        /// </summary>
        private sealed class HttpRequestCounter : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object?>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object?> value)
            {
                if (value.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _requestsInFlight);
                else if (value.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref _requestsInFlight);
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }
    }
}
