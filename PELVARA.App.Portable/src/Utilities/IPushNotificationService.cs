/*
 * Creates local notifications at a chosen level and updates a disturbance notification from a list
 * of Deviation objects.
 */
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Utilities;

/// <summary>
/// Notification is value 0 and is also CreateNotification's default level.
/// </summary>
public enum NotificationLevel { Notification, Alert, Silent };

public interface IPushNotificationService
{
    void CreateNotification(string title, string message, NotificationLevel level = NotificationLevel.Notification);
    void UpdateDisturbanceNotification(IList<Deviation> activeDiviations);
}
