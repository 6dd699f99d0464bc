using System.Runtime.CompilerServices;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// The app's analytics entry point. Exceptions and events go to the DiagnosticManager; logs,
/// events and user properties are also raised as events for the platform (Firebase, the log) to
/// pick up.
/// </summary>
public class AnalyticsHelper
{
    private static AnalyticsHelper _instance;
    public static AnalyticsHelper Instance
    {
        get { return _instance ?? (_instance = new AnalyticsHelper()); }
    }

    public event EventHandler<LogMessageEventArgs> SendLogRequested = delegate { };
    public event EventHandler<AnalyticsEventArgs> SendEventRequested = delegate { };
    public event EventHandler<AnalyticsUserPropertyEventArgs> SetUserPropertyRequested = delegate { };

    private AnalyticsHelper()
    {
    }

    /// <summary>
    /// Reports an exception. The callers name where it happened in several ways (memberName,
    /// file, platform, extraInfo, transactionId, logParams); all given are joined into the report,
    /// and fatal or isFatal marks it fatal.
    /// </summary>
    public void SendException(Type type, string message, Exception ex, bool fatal = false, [CallerMemberName] string memberName = "",
        string? file = null, string? platform = null, bool isFatal = false, string? extraInfo = null, string? transactionId = null, string? logParams = null)
    {
        var where = string.Join(", ", new[] { file, platform, extraInfo, transactionId, logParams }.Where(s => !string.IsNullOrEmpty(s)));
        var fullMessage = where.Length > 0 ? $"{message} ({where})" : message;

        SendLogRequested?.Invoke(this, new LogMessageEventArgs(type?.Name ?? nameof(AnalyticsHelper), $"{memberName}: {fullMessage}: {ex}"));
        DiagnosticManager.Instance.SendException(type!, fullMessage, ex, fatal || isFatal, memberName);
    }

    public void SendEvent(AnalyticsEventArgs eventArgs)
    {
        SendEventRequested?.Invoke(this, eventArgs);
        DiagnosticManager.Instance.SendEvent(eventArgs);
    }

    public void SendLog(string tag, string message)
    {
        SendLogRequested?.Invoke(this, new LogMessageEventArgs(tag, message));
    }

    /// <summary>
    /// Publishes the current user's properties (signed in, e-mail registered) and refreshes the
    /// diagnostic context with the user. Called at start and whenever the user changes.
    /// </summary>
    public async Task SetMetaForAppCenter()
    {
        try
        {
            var user = await BellaUserHelper.Instance.GetUserAsync(true).ConfigureAwait(false);
            var signedIn = AuthenticationHelper.IsLoggedIn(user);

            SetUserPropertyRequested?.Invoke(this, new AnalyticsUserPropertyEventArgs(AnalyticsConstants.UserProperty.SignedIn, signedIn ? "true" : "false"));
            SetUserPropertyRequested?.Invoke(this, AnalyticsBuilder.Events.RegisterWithEmail(signedIn && !string.IsNullOrEmpty(user?.Email)));

            await DiagnosticManager.Instance.SetUpContext().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            SendException(typeof(AnalyticsHelper), "Could not set analytics meta data", new FailedToSetMetaForAppCenterException(e.Message, e), false, nameof(SetMetaForAppCenter));
        }
    }
}
