/*
 * Carries a screen-view analytics event as the screen's display name and its class name, both set
 * once in the constructor.
 */
using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class AnalyticsScreenEventArgs : EventArgs
    {
        public AnalyticsScreenEventArgs(string screenName, string screenClassName)
        {
            ScreenName = screenName;
            ScreenClassName = screenClassName;
        }

        public string ScreenName { get; private set; }

        public string ScreenClassName { get; private set; }
    }
}
