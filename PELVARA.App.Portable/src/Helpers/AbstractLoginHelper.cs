using PELVARA.App.Portable.Screens.Base;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Base of the platform's login prompt; it shows its cards of type <typeparamref name="T"/>
    /// through the navigation manager it is given.
    /// </summary>
    public abstract class AbstractLoginHelper<T>
    {
        protected readonly INavigationManagerDroid<T> _navigationManager;

        protected AbstractLoginHelper(INavigationManagerDroid<T> navigationManager)
        {
            _navigationManager = navigationManager;
        }
    }
}
