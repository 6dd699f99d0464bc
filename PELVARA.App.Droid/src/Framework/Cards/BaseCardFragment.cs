/*
 * Provides the base for card fragments: flags a card host can read (movable, maximized, title,
 * preferred tab) and virtual hooks for closing, popping, showing and hiding a card. Navigation
 * goes through the navigation manager of the current activity, which must be a MainActivity.
 * Keyboard helpers look up the input method service through the hosting activity's application and
 * do nothing when the fragment has no activity.
 */
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using AndroidX.Fragment.App;
using PELVARA.App.Droid.Activities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Screens.Base;
using PELVARA.App.Portable.Utilities;
using Maui = Microsoft.Maui.ApplicationModel;
using AndroidHandler = Android.OS.Handler;
using AndroidApp = Android.App;

namespace PELVARA.App.Droid.Framework.Cards
{
    public class BaseCardFragment : Fragment 
    {
        protected bool PeekHeightBasedOnView;
        
        public bool IsMovable { get; protected set; }
        public bool IsMaximized { get; protected set; }
        public string Title { get; protected set; }
        public Tab? PreferredTab { get; protected set; } // null for opening on the last opened tab

        /// <summary>
        /// Cards are movable by default; IsMaximized stays false unless a subclass sets it.
        /// </summary>
        public BaseCardFragment()
        {
            IsMovable = true;
            PreferredTab = null;
        }

        /// <summary>
        /// Read on each access from the current activity; the cast fails if that activity is
        /// missing or is not a MainActivity.
        /// </summary>
        public NavigationManager NavigationManager
        {
            get => ((MainActivity)Maui.Platform.CurrentActivity).NavigationManager;
        }

        /// <summary>
        /// Closing a card clears the whole card stack, while OnCardPop removes only the top card.
        /// </summary>
        public virtual void OnCardClose()
        {
            NavigationManager.PopAll();
        }

        public virtual void OnCardPop()
        {
            NavigationManager.Pop();
        }

        public virtual void OnCardShow()
        {
            
        }

        /// <summary>
        /// Passing this.View, which may be null once the view is gone, still reaches HideKeyboard,
        /// which accepts a null view.
        /// </summary>
        public virtual void OnCardHide()
        {
            HideKeyboard(this.View);
        }

        /// <summary>
        /// The request is posted to run after delay milliseconds (200 by default), so the view has
        /// time to be laid out and focused; the null check runs at that later time.
        /// </summary>
        public void ShowKeyboard(View view, int delay = 200)
        {
            new AndroidHandler().PostDelayed(() =>
            {
                if (view != null)
                {
                    if (((AndroidApp.Activity)Activity)?.Application.GetSystemService("input_method") is InputMethodManager inputMethodManager)
                        inputMethodManager.ShowSoftInput(view, 0);
                }
            }, delay);
        }

        /// <summary>
        /// Empty hook for subclasses that subscribe to content updates and must detach from them.
        /// </summary>
        public virtual void UnregisterContentChangedListeners()
        {
            
        }

        public void HideKeyboard(View pView)
        {
            if (((AndroidApp.Activity)Activity)?.Application.GetSystemService("input_method") is InputMethodManager inputMethodManager)
                inputMethodManager.HideSoftInputFromWindow(pView?.WindowToken, 0);
        }

        protected void SetScreenAnalytics(AnalyticsConstants.Screen screen, string screenClassName)
        {
            if (Activity != null)
            {
            }
        }
    }
}
