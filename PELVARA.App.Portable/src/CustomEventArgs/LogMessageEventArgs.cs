/*
 * Carries one log entry as a tag and a message, both set once in the constructor and read-only
 * afterwards.
 */
using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(string tag, string message)
        {
            Tag = tag;
            Message = message;
        }

        public string Tag { get; private set; }

        public string Message { get; private set; }
    }
}
