/*
 * An item decoration that draws the grey divider drawable under each visible RecyclerView child.
 * Each line runs from the list's left padding plus an optional dp margin to its right padding
 * edge.
 */
using Android.Content.Res;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using Android.Views;

namespace PELVARA.App.Droid.Adapters
{
    public class CustomMarginItemDivider : RecyclerView.ItemDecoration
    {
        /// <summary>
        /// Screen density is read once from the system resources and converts the dp margin to
        /// pixels, e.g. 16 dp at density 2.0 gives 32 px.
        /// </summary>
        private static readonly float DP = Resources.System.DisplayMetrics.Density;
        private Android.Graphics.Drawables.Drawable _dividerDrawable;
        private readonly int _leftMarginDp;

        public CustomMarginItemDivider(Android.Content.Context context, int leftMarginInDp = 0)
        {
            _dividerDrawable = context.GetDrawable(Resource.Drawable.divider_line_grey);
            _leftMarginDp = leftMarginInDp;
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            float left = parent.PaddingLeft + (int)(DP * _leftMarginDp);
            float right = parent.Width - parent.PaddingRight;

            //Loop all children to draw a line for each child
            int childCount = parent.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                var child = parent.GetChildAt(i);
                var lp = (RecyclerView.LayoutParams)child.LayoutParameters;

                // The line starts below the child's bottom margin and is as tall as the drawable's
                // intrinsic height.
                float top = child.Bottom + lp.BottomMargin;
                float bottom = top + _dividerDrawable.IntrinsicHeight;
                _dividerDrawable.SetBounds((int)left, (int)top, (int)right, (int)bottom);
                _dividerDrawable.Draw(c);
            }
        }

    }
}
