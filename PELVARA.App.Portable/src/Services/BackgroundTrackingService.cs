namespace PELVARA.App.Portable.Services;

/// <summary>
/// Whether the app is in the background. The platform sets it as its screens stop and start;
/// timers skip their backend refresh while it is true.
/// </summary>
public static class BackgroundTrackingService
{
    public static bool IsInBackground { get; set; }
}
