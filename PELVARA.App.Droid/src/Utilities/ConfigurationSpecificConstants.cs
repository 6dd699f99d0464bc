/*
 * Holds one compile-time string constant naming the app for deep links.
 */
namespace PELVARA.App.Droid.Utilities
{
    class ConfigurationSpecificConstants
    {
        public const string AppNameDeeplink = "valrilioapp";
    }
}
