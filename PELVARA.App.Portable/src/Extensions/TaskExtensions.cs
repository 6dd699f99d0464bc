using System;
using System.Threading.Tasks;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Extensions
{
    /// <summary>
    /// Runs a task without awaiting it; an exception it throws is reported for the caller's type
    /// instead of being lost.
    /// </summary>
    public static class TaskExtensions
    {
        public static async void FireAndForgetSafeAsync(this Task task, Type caller, bool continueOnCapturedContext = true)
        {
            try
            {
                await task.ConfigureAwait(continueOnCapturedContext);
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(caller, $"Fire and forget task failed: {e.Message}", e);
            }
        }
    }
}
