/*
 * Receives screen-capture state callbacks as a Java consumer and forwards a boolean to the
 * navigation manager. Only a Java Integer equal to 1 counts as capturing. Null, any other integer
 * or any other object type gives false, and the non-integer case is logged separately.
 */
using Java.Util.Functions;
using Microsoft.Extensions.Logging;
using PELVARA.App.Droid.Framework;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Utilities;

public class ScreenCaptureConsumer : Java.Lang.Object, IConsumer
{
    private static readonly ILogger Logger = AppLoggerProvider.GetLogger(typeof(ScreenCaptureConsumer).FullName!);

    private readonly NavigationManager _navigationManager;

    public ScreenCaptureConsumer(NavigationManager navigationManager)
    {
        _navigationManager = navigationManager;
    }

    public void Accept(Java.Lang.Object? t)
    {
        var isCapturing = t is Java.Lang.Integer enumObj && enumObj.IntValue() == 1;

        if (t is Java.Lang.Integer)
        {
            Logger.LogInformation("IsScreenCapturing={isScreenCapturing}", isCapturing);
        }
        else
        {
            isCapturing = false;
            Logger.LogInformation("Could not parse enum for IsScreenCapturing. Defaults to not recording");
        }

        _navigationManager.SetIsScreenCapturing(isCapturing);
    }
}
