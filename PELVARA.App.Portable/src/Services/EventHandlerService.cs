using PELVARA.App.Portable.CustomEventArgs;

namespace PELVARA.App.Portable.Services;

/// <summary>
/// App-wide events that services listen to without knowing who raises them.
/// </summary>
public static class EventHandlerService
{
    /// <summary>
    /// Raised after a user's data has been wiped from the device.
    /// </summary>
    public static event EventHandler<UserDataWipedUserNotificationEventArgs> UserDataWiped = delegate { };

    public static void OnUserDataWiped(object sender, UserDataWipedUserNotificationEventArgs e)
    {
        UserDataWiped?.Invoke(sender, e);
    }
}
