using System.Diagnostics;
using System.Text.RegularExpressions;

namespace PELVARA.Tests.App;

/// <summary>
/// What stubs/start.sh does, for the app's tests: the backend stand-in on a free loopback port
/// (one per test class), and runs of the app in the Android host pointed at it, playing the
/// user's actions.
/// </summary>
public sealed class AppHost : IDisposable
{
    // The tests run from bin/<configuration>/net10.0; the stand-ins are built beside them.
    private static readonly string Configuration = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/', '\\')).Parent!.Name;
    private static readonly string Root = FindRoot(AppContext.BaseDirectory);
    private readonly string _secret = Guid.NewGuid().ToString("N");
    private readonly Process _backend;

    public AppHost()
    {
        _backend = Start("Backend", "PELVARA.Backend", "--urls", "http://127.0.0.1:0");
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
    public IReadOnlyList<string> Run(string dataFolder, params string[] actions)
    {
        using var host = Start("AndroidHost", "PELVARA.AndroidHost", "--data", dataFolder);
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

    private Process Start(string folder, string name, params string[] args)
    {
        var dll = Path.Combine(Root, "stubs", folder, "bin", Configuration, "net10.0", name + ".dll");
        if (!File.Exists(dll)) throw new FileNotFoundException($"Build stubs/{folder} in {Configuration} first.", dll);
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Path.GetDirectoryName(dll)! };
        start.ArgumentList.Add(dll);
        foreach (var arg in args) start.ArgumentList.Add(arg);
        start.Environment["PELVARA_CHECKSUM_SECRET"] = _secret;
        if (Url != null) start.Environment["PELVARA_API_URL"] = Url;
        return Process.Start(start)!;
    }

    private static string FindRoot(string folder) =>
        File.Exists(Path.Combine(folder, "PELVARA.sln")) ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/', '\\'))!);

    public void Dispose()
    {
        _backend.Kill(true);
        _backend.Dispose();
    }
}
