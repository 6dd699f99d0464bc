/*
 * Gives static access to the navigation manager of the current activity; if that activity is not a
 * MainActivity, the cast throws.
 */
using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Framework;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Utilities
{
    public static class NavigationHelper
    {
        public static NavigationManager NavigationManager 
        {
            get 
            {
                var mainActivity = (MainActivity)Platform.CurrentActivity;
                return mainActivity.NavigationManager;
            }
        }
    }
}
