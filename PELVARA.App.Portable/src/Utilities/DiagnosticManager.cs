using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Services;

namespace PELVARA.App.Portable.Utilities;

/// <summary>
/// The app's single diagnostic service. It creates and starts the Sentry service when
/// Constants.SentryDsn is set; with no DSN, Sentry stays off and reports only go to the log.
/// </summary>
public class DiagnosticManager : IDiagnostic
{
    private static readonly object _lock = new();
    private static DiagnosticManager _instance;

    private static readonly ILogger Logger = AppLoggerProvider.GetLogger(typeof(DiagnosticManager).FullName!);

    private readonly IDiagnostic? _diagnostic;

    /// <summary>
    /// The instance is stored before Sentry is started, so a report raised while starting reaches
    /// the same instance instead of building a second one.
    /// </summary>
    public static DiagnosticManager Instance
    {
        get
        {
            if (_instance != null) return _instance;
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new DiagnosticManager(Constants.Instance.SentryDsn);
                    _ = _instance.StartSafelyAsync();
                }
            }
            return _instance;
        }
    }

    internal DiagnosticManager(string? sentryDsn)
    {
        if (!string.IsNullOrWhiteSpace(sentryDsn))
            _diagnostic = new SentryDiagnosticService(sentryDsn);
    }

    /// <summary>
    /// True when reports go to Sentry.
    /// </summary>
    public bool IsSentryEnabled => _diagnostic != null;

    public void SendException(Type type, string? message, Exception? ex, bool fatal = false, [CallerMemberName] string memberName = "")
    {
        Logger.LogError(ex, "{Type}.{Member}: {Message}", type?.Name, memberName, message);
        _diagnostic?.SendException(type!, message ?? string.Empty, ex ?? new Exception(message), fatal, memberName);
    }

    /// <summary>
    /// A diagnostic service that fails to start is logged and left off; the app runs on.
    /// </summary>
    private async Task StartSafelyAsync()
    {
        try
        {
            await Start().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Could not start the diagnostic service");
        }
    }

    public Task SetUpContext()
    {
        return _diagnostic?.SetUpContext() ?? Task.CompletedTask;
    }

    public Task Start()
    {
        return _diagnostic?.Start() ?? Task.CompletedTask;
    }

    public void SendEvent(AnalyticsEventArgs eventArgs)
    {
        Logger.LogInformation("Event {Event}", eventArgs.EventType);
        _diagnostic?.SendEvent(eventArgs);
    }

    public void SetCurrentCard(string className)
    {
        _diagnostic?.SetCurrentCard(className);
    }

    public void SetCurrentTab(string className)
    {
        _diagnostic?.SetCurrentTab(className);
    }
}
