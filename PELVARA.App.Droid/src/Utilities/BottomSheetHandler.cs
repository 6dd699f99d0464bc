/*
 * Reacts to bottom sheet state changes: a sheet that becomes hidden is made hideable, and a
 * collapsed or expanded sheet tells the current activity's navigation manager to mark its current
 * card as not hideable.
 */
using Android.Views;
using Google.Android.Material.BottomSheet;
using PELVARA.App.Droid.Framework;

namespace PELVARA.App.Droid.Utilities
{
    public class BottomSheetHandler : BottomSheetBehavior.BottomSheetCallback
    {

        NavigationManager _navigationManager;

        public BottomSheetHandler(NavigationManager navigationManager)
        {
            _navigationManager = navigationManager;
        }

        public override void OnStateChanged(View bottomSheet, int newState)
        {
            var bth = BottomSheetBehavior.From(bottomSheet);
            // Hideable is only written when it is false, so a sheet that reaches the hidden state
            // stays hideable afterwards.
            if (newState == BottomSheetBehavior.StateHidden)
            {
                if (!bth.Hideable)
                {
                    bth.Hideable = true;
                }
            }
            // Both states resolve the manager through the static NavigationHelper at call time,
            // not through the field set by the constructor.
            switch (newState)
            {
                case BottomSheetBehavior.StateCollapsed:
                    NavigationHelper.NavigationManager.SetCurrentCardToHidebleFalse();
                    break;
                case BottomSheetBehavior.StateExpanded:
                    NavigationHelper.NavigationManager.SetCurrentCardToHidebleFalse();
                    break;
            }
        }


        /// <summary>
        /// Slide offsets are ignored; only settled states trigger work.
        /// </summary>
        public override void OnSlide(View bottomSheet, float slideOffset)
        {
        }
    }
}
