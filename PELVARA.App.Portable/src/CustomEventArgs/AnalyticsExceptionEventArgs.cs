/*
 * Carries an exception report for analytics as a description plus a flag saying whether it was
 * fatal, which defaults to false.
 */
using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class AnalyticsExceptionEventArgs : EventArgs
    {
        public AnalyticsExceptionEventArgs(string description, bool fatal = false)
        {
            Description = description;
            Fatal = fatal;
        }

        public string Description { get; private set; }

        public bool Fatal { get; private set; }
    }
}
