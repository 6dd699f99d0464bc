/*
 * Reports exceptions from fire-and-forget work to analytics as non-fatal, tagged with the type
 * given at construction, and skips cancellations.
 */
using System;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Errors
{
    public class ErrorHandlerAppCenter : IErrorHandler
    {
        Type _callerType;
        public ErrorHandlerAppCenter(Type type)
        {
            _callerType = type;
        }


        public void HandleError(Exception ex)
        {
            // The type test also matches subclasses such as TaskCanceledException, so cancelled
            // tasks are skipped too.
            if (ex is OperationCanceledException)
            {
                // Do not report operation cancelled. Only report if any other exception occurs
            }
            else
            {
                AnalyticsHelper.Instance.SendException(_callerType, "Unexpected exception occurred running FireAndForgetAsync", ex, false, "HandleError");
            }
        }
    }
}
