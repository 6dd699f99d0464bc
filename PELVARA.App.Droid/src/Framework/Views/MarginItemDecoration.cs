/*
 * A RecyclerView decoration that pads every item by the same space on the left, right and bottom,
 * and pads the first adapter item on top as well.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace PELVARA.App.Droid.Framework.Views
{
    class MarginItemDecoration : RecyclerView.ItemDecoration
    {
        int _space;

        public MarginItemDecoration(int spaceSize)
        {
            _space = spaceSize;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // Only adapter position 0 gets a top offset here. With a space of 16, the list starts
            // 16 from the top and consecutive items are 16 apart through the bottom offsets alone.
            if(parent.GetChildAdapterPosition(view) == 0){
                outRect.Top = _space;
            }

            outRect.Left = _space;
            outRect.Right = _space;
            outRect.Bottom = _space;
        }
    }
}
