/*
 * Reports a failed stop point search with the error message text, set once in the constructor.
 */
using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class StopPointSearchFailedEventArgs : EventArgs
    {
        public StopPointSearchFailedEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; private set; }
    }
}
