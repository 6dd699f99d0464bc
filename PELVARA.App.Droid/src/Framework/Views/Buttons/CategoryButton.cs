/*
 * Restyles the inherited standard button as a category row: icons aligned to the end, a white
 * title that fills the spare width, and a white right chevron shown at the end.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using PELVARA.App.Droid.Extensions;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class CategoryButton : StandardButton
    {
        public CategoryButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void CustomizeDesign()
        {
            // Base styling runs first, so every setting below overrides it.
            base.CustomizeDesign();

            IconView.SetScaleType(ImageView.ScaleType.FitEnd);
            // Forced margin for text
            var titleLayout = (LinearLayout.LayoutParams)TitleView.LayoutParameters;
            // Margins are raw pixels, not dp; weight 1 hands the title the row's leftover width.
            titleLayout.LeftMargin = 8;
            titleLayout.Weight = 1f;
            ImageViewExtensions.SetTextColor(TitleView, Resource.Color.white);

            // Unhides the end icon before setting its chevron image.
            IconEndHidden = false;
            IconEndView.SetImageResource(Resource.Drawable.ic_chevron_right);
            IconEndView.SetScaleType(ImageView.ScaleType.FitEnd);
            IconEndView.SetColorFilter(Color.White);
            IconEndView.SetAdjustViewBounds(true);
        }
    }
}
