/*
 * Diagnostics contract for exceptions, analytics events, startup, and tracking the current card
 * and tab.
 */
using System.Runtime.CompilerServices;
using PELVARA.App.Portable.CustomEventArgs;

namespace PELVARA.App.Portable.Utilities
{
    public interface IDiagnostic
    {
        /// <summary>
        /// CallerMemberName supplies the calling method's name when memberName is omitted.
        /// </summary>
        void SendException(System.Type type, string? message, Exception? ex, bool fatal = false, [CallerMemberName] string memberName = "");

        Task SetUpContext();

        Task Start();

        void SendEvent(AnalyticsEventArgs eventArgs);

        void SetCurrentCard(string className);

        void SetCurrentTab(string className);
    }
}
