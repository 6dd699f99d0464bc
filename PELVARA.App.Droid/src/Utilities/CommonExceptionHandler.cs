/*
 * Maps known exception types to error modals and reports whether the exception was handled, so a
 * caller that gets false can use its own handling.
 */
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;

namespace PELVARA.App.Droid.Utilities;

public class CommonExceptionHandler
{
    public static bool HandleCommonExceptionMsg(NavigationManager navigationManager, Exception exception, string? errorTitle = null, string? errorMsg = null)
    {
        var handledException = false;

        if (exception is ServiceCallFailedException)
        {
            navigationManager.ShowMessageModal(errorTitle ?? Strings.showErrorTitle, Strings.errorServiceCallFailedMessage, null);
            handledException = true;
        }

        if (exception is BackendErrorException backendErrorException)
        {
            // A backend error that was already shown still counts as handled but gets no second
            // modal. The message falls back from errorMsg to the backend message and then to the
            // generic unknown text.
            if (!backendErrorException.Error.HasShownError)
            {
                navigationManager.ShowMessageModal(errorTitle ?? Strings.showErrorTitle, errorMsg ?? backendErrorException.Error.Message ?? Strings.errorUnknown, null);
            }

            handledException = true;
        }

        if (exception is TooManyRequestException)
        {
            navigationManager.ShowMessageModal(errorTitle ?? Strings.showErrorTitle, Strings.errorTooManyRequestException, null);
            return true;
        }

        return handledException;
    }
}
