using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace PELVARA.Tests.App;

/// <summary>
/// What stubs/start.sh does, for the app's tests: the backend stand-in on a free loopback port
/// (one per test class), and runs of the app in the Android host pointed at it, playing the
/// user's actions. The backend's test hooks are on (a test chooses the SMS code it then reads, or
/// marks a payment paid), and, as in the start script, a cloud project number for the Play
/// Integrity stand-in (the device certificate's attestation is off without one).
/// </summary>
public sealed class AppHost : IDisposable
{
    /// <summary>The taps through the intro slides of the first start.</summary>
    public static readonly string[] Intro = { "tap ForwardButton", "tap ForwardButton", "tap ForwardButton", "tap ForwardButton" };

    // The tests run from bin/<configuration>/net10.0; the stand-ins are built beside them.
    private static readonly string Configuration = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/', '\\')).Parent!.Name;
    private static readonly string Root = FindRoot(AppContext.BaseDirectory);
    private readonly string _secret = Guid.NewGuid().ToString("N");
    private readonly Process _backend;

    public AppHost()
    {
        _backend = Launch("Backend", "PELVARA.Backend", "--urls", "http://127.0.0.1:0");
        var url = new TaskCompletionSource<string>();
        _backend.OutputDataReceived += (_, e) =>
        {
            var listening = Regex.Match(e.Data ?? string.Empty, @"Now listening on: (http://127\.0\.0\.1:\d+)");
            if (listening.Success) url.TrySetResult(listening.Groups[1].Value);
        };
        _backend.BeginOutputReadLine();
        _backend.BeginErrorReadLine();
        if (!url.Task.Wait(TimeSpan.FromSeconds(60))) throw new TimeoutException("The backend stand-in did not start.");
        Url = url.Task.Result;
    }

    public string Url { get; }

    /// <summary>
    /// Starts the app on the data folder, plays the actions and quits; returns the screen after
    /// the start, then after each action.
    /// </summary>
    public IReadOnlyList<string> Run(string dataFolder, params string[] actions) => Run(Launch("AndroidHost", "PELVARA.AndroidHost", "--data", dataFolder), actions);

    /// <summary>
    /// As Run, on a device at a position ("latitude,longitude"), or, with none, on one whose user
    /// refuses the app's location request.
    /// </summary>
    public IReadOnlyList<string> RunAt(string? location, string dataFolder, params string[] actions)
    {
        var host = location == null
            ? Launch("AndroidHost", "PELVARA.AndroidHost", "--data", dataFolder, "--deny-location")
            : Launch("AndroidHost", "PELVARA.AndroidHost", new Dictionary<string, string> { ["PELVARA_LOCATION"] = location }, "--data", dataFolder);
        return Run(host, actions);
    }

    private static IReadOnlyList<string> Run(Process started, string[] actions)
    {
        using var host = started;
        var errors = host.StandardError.ReadToEndAsync();
        host.StandardInput.Write(string.Concat(actions.Append("quit").Select(a => a + "\n")));
        host.StandardInput.Close();
        var output = host.StandardOutput.ReadToEndAsync();
        if (!host.WaitForExit(TimeSpan.FromSeconds(180)))
        {
            host.Kill(true);
            throw new TimeoutException("The app did not quit.");
        }

        if (host.ExitCode != 0) throw new InvalidOperationException($"The app ended with {host.ExitCode}:\n{output.Result}\n{errors.Result}");
        return Regex.Split(output.Result, @"^\$ .*\n", RegexOptions.Multiline);
    }

    /// <summary>
    /// Starts the app on the data folder, to be played a few actions at a time, so that a test can
    /// act on what a screen showed (a payment's id) before it goes on.
    /// </summary>
    public Session Start(string dataFolder) => new(Launch("AndroidHost", "PELVARA.AndroidHost", "--data", dataFolder));

    /// <summary>Calls one of the backend's test hooks, e.g. "payments/{id}/paid" or "sms/{phone}/code/{code}".</summary>
    public void Hook(string path)
    {
        using var http = new HttpClient();
        http.PostAsync($"{Url}/test/{path}", null).Result.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// The first start, then a new account made on the app's own screens; the SMS the backend
    /// sends carries the code 1234, which is typed.
    /// </summary>
    public string[] SignUp(string phone, params string[] then)
    {
        Hook($"sms/{phone}/code/1234");
        return Intro.Concat(new[]
        {
            "tap nav_settings", "tap company_settings", "tap button_createAccount", $"type phoneNumberEdit {phone}", "wait 2",
            "tap termsCheckbox", "tap gdprCheckbox", "tap Next", "type digit1 1", "type digit2 2", "type digit3 3", "type digit4 4",
            "tap codecardButton", "tap btnOk"
        }).Concat(then).ToArray();
    }

    private Process Launch(string folder, string name, params string[] args) => Launch(folder, name, new Dictionary<string, string>(), args);

    private Process Launch(string folder, string name, Dictionary<string, string> environment, params string[] args)
    {
        var dll = Path.Combine(Root, "stubs", folder, "bin", Configuration, "net10.0", name + ".dll");
        if (!File.Exists(dll)) throw new FileNotFoundException($"Build stubs/{folder} in {Configuration} first.", dll);
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName(dll)! };
        start.ArgumentList.Add(dll);
        foreach (var arg in args) start.ArgumentList.Add(arg);
        start.Environment["PELVARA_CHECKSUM_SECRET"] = _secret;
        start.Environment["PELVARA_BACKEND_TEST_HOOKS"] = "1";
        start.Environment["PELVARA_GOOGLE_PROJECT"] = "1";
        if (Url != null) start.Environment["PELVARA_API_URL"] = Url;
        foreach (var (key, value) in environment) start.Environment[key] = value;
        return Process.Start(start)!;
    }

    private static string FindRoot(string folder) =>
        File.Exists(Path.Combine(folder, "PELVARA.sln")) ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/', '\\'))!);

    public void Dispose()
    {
        _backend.Kill(true);
        _backend.Dispose();
    }

    /// <summary>A run of the app in the Android host, played a few actions at a time.</summary>
    public sealed class Session : IDisposable
    {
        private readonly Process _host;
        private readonly BlockingCollection<string> _lines = new();

        internal Session(Process host)
        {
            _host = host;
            _host.OutputDataReceived += (_, e) => { if (e.Data != null) _lines.Add(e.Data); };
            _host.BeginOutputReadLine();
            _host.BeginErrorReadLine();
        }

        /// <summary>Plays the actions; returns what the host printed for them (the last screen last).</summary>
        public string Play(params string[] actions)
        {
            foreach (var action in actions.Append("wait 0")) _host.StandardInput.WriteLine(action);
            var played = new StringBuilder();
            while (true)
            {
                if (!_lines.TryTake(out var line, TimeSpan.FromSeconds(120))) throw new TimeoutException("The app did not answer:\n" + played);
                if (line == "$ wait 0") return played.ToString();
                played.AppendLine(line);
            }
        }

        public void Dispose()
        {
            _host.StandardInput.WriteLine("quit");
            if (!_host.WaitForExit(TimeSpan.FromSeconds(30))) _host.Kill(true);
            _host.Dispose();
        }
    }
}
