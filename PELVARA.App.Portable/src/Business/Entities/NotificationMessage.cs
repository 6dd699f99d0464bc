using System;
using PELVARA.Api.DTO.Notification;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A push message: its type (by name or number) and, for a text message, the text.
    /// NotificationType is null for a type this app does not know.
    /// </summary>
    public class NotificationMessage
    {
        public NotificationMessage(string notificationType)
        {
            if (Enum.TryParse(notificationType, true, out NotificationType type) && Enum.IsDefined(typeof(NotificationType), type))
            {
                NotificationType = type;
            }
        }

        public NotificationType? NotificationType { get; }

        public bool IsMessage => NotificationType == Api.DTO.Notification.NotificationType.Message;

        public string Message { get; set; }
    }
}
