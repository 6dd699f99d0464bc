using System;
using PELVARA.App.Portable.Errors;

namespace PELVARA.App.Portable.CustomEventArgs
{
    /// <summary>
    /// Raised when a user's data was wiped from the device, with the reason to tell the user.
    /// </summary>
    public class UserDataWipedUserNotificationEventArgs : EventArgs
    {
        public string UserID { get; }

        public ErrorCode Reason { get; }

        public UserDataWipedUserNotificationEventArgs(string userID, ErrorCode reason)
        {
            UserID = userID;
            Reason = reason;
        }
    }
}
