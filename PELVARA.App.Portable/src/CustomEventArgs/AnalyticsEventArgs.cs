/*
 * Carries one named analytics event with a parameter map keyed by analytics parameter; the event
 * type is fixed at construction and the map starts empty for callers to fill.
 */
using System;
using System.Collections.Generic;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class AnalyticsEventArgs : EventArgs
    {
        public AnalyticsEventArgs(AnalyticsConstants.EventName eventType)
        {
            EventType = eventType;
            Parameters = new Dictionary<AnalyticsConstants.Parameter, object>();
        }

        public AnalyticsConstants.EventName EventType { get; private set; }

        public Dictionary<AnalyticsConstants.Parameter, object> Parameters { get; private set; }
    }
}
