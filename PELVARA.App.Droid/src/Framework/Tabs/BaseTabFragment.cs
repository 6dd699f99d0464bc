/*
 * Base for tab fragments, giving them the main activity's navigation manager through its card
 * interface and an empty OnShow hook that subclasses override.
 */
using AndroidX.Fragment.App;
using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Screens.Base;
using PELVARA.App.Portable.Utilities;
using Maui = Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Framework.Tabs
{
    public class BaseTabFragment : Fragment
    {
        /// <summary>
        /// Requires the current activity to be a MainActivity, like the card base class.
        /// </summary>
        public INavigationManagerDroid<BaseCardFragment> NavigationManager
        {
            get => ((MainActivity)Maui.Platform.CurrentActivity).NavigationManager;
        }

        protected void SetScreenAnalytics(AnalyticsConstants.Screen screen, string screenClassName)
        {
            if (Activity != null)
            {
            }
        }

        /// <summary>
        /// Empty by default; subclasses override it to react when their tab is shown.
        /// </summary>
        public virtual void OnShow()
        {
            
        }
    }
}
