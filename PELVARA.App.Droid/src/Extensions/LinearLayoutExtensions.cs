/*
 * Gives a LinearLayout's background a fill colour and a border stroke of a given width.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Extensions
{
    public static class LinearLayoutExtensions
    {
        public static void AddBorder(this LinearLayout layout, int width, int borderColorID, int backgroundColorID)
        {
            // The current background must be a GradientDrawable, or the cast throws. It is
            // mutated, and a new drawable is built from its constant state, so the colour changes
            // do not spread to other drawables loaded from the same resource.
            var newBackground = (GradientDrawable)((GradientDrawable)layout.Background).Mutate().GetConstantState().NewDrawable();

            newBackground.SetColor(Android.Content.Res.ColorStateList.ValueOf(new Color(Platform.AppContext.GetColor(backgroundColorID))));
            // The width is in pixels, and both colours come from Platform.AppContext, not from the
            // layout's Context.
            newBackground.SetStroke(width, new Color(Platform.AppContext.Resources.GetColor(borderColorID)));
            layout.SetBackgroundDrawable(newBackground);
        }
    }
}
