using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Views.Animations;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace PELVARA.App.Droid.Adapters
{
    /// <summary>
    /// Draws one short line per adapter item below the list and highlights the current page. The
    /// layout manager must be a LinearLayoutManager.
    /// </summary>
    public class LinePagerIndicatorDecoration : RecyclerView.ItemDecoration
    {
        /// <summary>
        /// This much space is reserved under every item through GetItemOffsets.
        /// </summary>
        private readonly int _indicatorHeight = (int)(DP * 16);
        // Indicator stroke width.
        private readonly float _indicatorStrokeWidth = DP * 2;

        // Indicator width.
        private readonly float _indicatorItemLength = DP * 16;
        // Padding between indicators.
        private readonly float _indicatorItemPadding = DP * 4;

        // Some more natural animation interpolation
        private readonly AccelerateDecelerateInterpolator _interpolator = new AccelerateDecelerateInterpolator();

        private readonly Paint _paint = new Paint();

        public LinePagerIndicatorDecoration()
        {

            _paint.StrokeCap = Paint.Cap.Round;
            _paint.StrokeWidth = _indicatorStrokeWidth;
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.AntiAlias = true;
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);

            int itemCount = parent.GetAdapter().ItemCount;

            // center horizontally, calculate width and subtract half from center
            float totalLength = _indicatorItemLength * itemCount;
            float paddingBetweenItems = Math.Max(0, itemCount - 1) * _indicatorItemPadding;
            float indicatorTotalWidth = totalLength + paddingBetweenItems;
            float indicatorStartX = (parent.Width - indicatorTotalWidth) / 2F;

            // center vertically in the allotted space
            float indicatorPosY = parent.Height - _indicatorHeight / 2F;

            // The inactive lines are drawn first so the highlight is painted over them. Both
            // passes share one Paint and set its colour each time.
            DrawInactiveIndicators(c, indicatorStartX, indicatorPosY, itemCount);

            // find active page (which should be highlighted)
            LinearLayoutManager layoutManager = (LinearLayoutManager)parent.GetLayoutManager();
            // NoPosition means no item is visible, e.g. an empty list, so no highlight is drawn.
            int activePosition = layoutManager.FindFirstVisibleItemPosition();
            if (activePosition == RecyclerView.NoPosition)
            {
                return;
            }

            // find offset of active page (if the user is scrolling)
            View activeChild = layoutManager.FindViewByPosition(activePosition);
            int left = activeChild.Left;
            int width = activeChild.Width;

            // on swipe the active item will be positioned from [-width, 0]
            // interpolate offset for smooth animation
            float progress = _interpolator.GetInterpolation(left * -1 / (float)width);

            DrawHighlights(c, indicatorStartX, indicatorPosY, activePosition, progress, itemCount);
        }

        private void DrawInactiveIndicators(Canvas c, float indicatorStartX, float indicatorPosY, int itemCount)
        {

            _paint.Color = Color.Black;

            // width of item indicator including padding
            float itemWidth = _indicatorItemLength + _indicatorItemPadding;

            float start = indicatorStartX;
            for (int i = 0; i < itemCount; i++)
            {
                // draw the line for every item
                c.DrawLine(start, indicatorPosY, start + _indicatorItemLength, indicatorPosY, _paint);
                start += itemWidth;
            }
        }

        private void DrawHighlights(Canvas c, float indicatorStartX, float indicatorPosY, int highlightPosition, float progress, int itemCount)
        {
            _paint.Color = Color.AliceBlue;

            // width of item indicator including padding
            float itemWidth = _indicatorItemLength + _indicatorItemPadding;

            // Exactly zero only when the active item sits fully aligned.
            if (progress == 0F)
            {
                // no swipe, draw a normal indicator
                float highlightStart = indicatorStartX + itemWidth * highlightPosition;
                c.DrawLine(highlightStart, indicatorPosY,
                        highlightStart + _indicatorItemLength, indicatorPosY, _paint);
            }
            else
            {
                // The active line loses its first partialLength and the next line gains it. With
                // length 32 and progress 0.25, the active line is drawn from +8 to +32 and the
                // next from 0 to 8.
                float highlightStart = indicatorStartX + itemWidth * highlightPosition;
                // calculate partial highlight
                float partialLength = _indicatorItemLength * progress;

                // draw the cut off highlight
                c.DrawLine(highlightStart + partialLength, indicatorPosY, highlightStart + _indicatorItemLength,
                        indicatorPosY, _paint);

                // draw the highlight overlapping to the next item as well
                if (highlightPosition < itemCount - 1)
                {
                    highlightStart += itemWidth;
                    c.DrawLine(highlightStart, indicatorPosY, highlightStart + partialLength,
                            indicatorPosY, _paint);
                }
            }
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            // Every item gets this bottom offset so the indicator never covers its content.
            outRect.Bottom = _indicatorHeight;
        }

        /// <summary>
        /// Density is read once, from system resources, when the type is first used.
        /// </summary>
        private static readonly float DP = Resources.System.DisplayMetrics.Density;

    }
}
