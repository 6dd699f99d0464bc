/*
 * Applies tints and text colours given as colour resource ids, resolving each id against the
 * view's own Context through AndroidX compat helpers. Every method except SetTintStateColor
 * flattens the resource to one colour, so the tint looks the same in every view state.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.Core.Widget;
using Android.Views;

namespace PELVARA.App.Droid.Extensions
{
    public static class ImageViewExtensions
    {
        public static void SetBackgroundTintColor(this View view, int colorResource)
        {
            ViewCompat.SetBackgroundTintList(view, ColorStateList.ValueOf(new Color(ContextCompat.GetColor(view.Context, colorResource))));
        }

        public static void SetTintStateColor(this ImageView view, int colorResource)
        {
            // The resource is loaded as a colour state list, so the per-state colours it defines,
            // such as pressed or disabled, are kept.
            ImageViewCompat.SetImageTintList(view, ContextCompat.GetColorStateList(view.Context, colorResource));
        }

        public static void SetTintColor(this ImageView view, int colorResource)
        {
            ImageViewCompat.SetImageTintList(view, ColorStateList.ValueOf(new Color(ContextCompat.GetColor(view.Context, colorResource))));
        }

        public static void SetTextColor(this TextView view, int colorResource)
        {
            // The int is a resource id resolved through ContextCompat, not a colour value.
            view.SetTextColor(new Color(ContextCompat.GetColor(view.Context, colorResource)));
        }
    }
}
