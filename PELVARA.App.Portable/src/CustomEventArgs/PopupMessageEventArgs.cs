/*
 * Event payload carrying a popup's title and message, both fixed at construction because their
 * setters are private.
 */
using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class PopupMessageEventArgs : EventArgs
    {
        public PopupMessageEventArgs(string title, string message)
        {
            Title= title;
            Message = message;
        }

        public string Title { get; private set; }

        public string Message { get; private set; }
    }
}
