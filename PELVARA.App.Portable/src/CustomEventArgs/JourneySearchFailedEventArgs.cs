/*
 * Reports a failed journey search with the error, which may be any IError such as Error or
 * ValidationError, and the search type that failed.
 */
using System;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class JourneySearchFailedEventArgs : EventArgs
    {
        public JourneySearchFailedEventArgs(IError error, JourneySearchType type)
        {
            Error = error;
            SearchType = type;
        }

        public IError Error { get; private set; }

        public JourneySearchType SearchType { get; private set; }
    }
}
