/*
 * Carries one analytics user property update: which property from the analytics constants, and the
 * string value to give it, both fixed at construction.
 */
using System;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class AnalyticsUserPropertyEventArgs : EventArgs
    {
        public AnalyticsUserPropertyEventArgs(AnalyticsConstants.UserProperty userProperty, string value)
        {
            UserProperty = userProperty;
            Value = value;
        }

        public AnalyticsConstants.UserProperty UserProperty { get; private set; }

        public string Value { get; private set; }
    }
}
