using System;
using System.Threading.Tasks;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Portable.Utilities
{
    /// <summary>
    /// Static entry points to <see cref="TaskExtensions.FireAndForgetSafeAsync"/>.
    /// </summary>
    public static class FireAndForget
    {
        public static void FireAndForgetSafeAsync(Task task, Type caller, bool continueOnCapturedContext = true)
            => task.FireAndForgetSafeAsync(caller, continueOnCapturedContext);

        /// <summary>
        /// Runs the work on a thread-pool thread, not awaited; its failure is reported for the caller.
        /// </summary>
        public static void BackgroundThread(Func<Task> work, Type caller)
            => Task.Run(work).FireAndForgetSafeAsync(caller, false);
    }
}
