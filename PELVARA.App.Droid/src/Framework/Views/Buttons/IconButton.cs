/*
 * An ImageButton preset to a transparent background, 10 pixels of top and bottom padding, no side
 * padding and its image scaled to fit centred.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    internal class IconButton : ImageButton
    {
        public IconButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetPadding(0, 10, 0, 10);
            SetBackgroundColor(Android.Graphics.Color.Transparent);
            SetScaleType(ImageView.ScaleType.FitCenter);
        }
    }
}
