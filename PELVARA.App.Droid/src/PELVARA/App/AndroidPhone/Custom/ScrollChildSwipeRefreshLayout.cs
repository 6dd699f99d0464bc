/*
 * A swipe-to-refresh layout that treats its content as scrolled whenever any view in its first
 * child's subtree can still scroll upward. This lets nested scrolling views deeper than the direct
 * child block the refresh gesture until they reach their top.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using System.Collections.Generic;
using System.Linq;

namespace PELVARA.App.AndroidPhone.Custom
{
    public class ScrollChildSwipeRefreshLayout : AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout
    {
        public ScrollChildSwipeRefreshLayout(Context context) : base(context)
        {
        }

        public ScrollChildSwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool CanChildScrollUp()
        {
            // The -1 direction asks about scrolling up. Any single view that can still scroll up
            // blocks the refresh.
            return GetChildrenRecursively(GetChildAt(0)).Any(v => v.CanScrollVertically(-1));
        }

        /// <summary>
        /// Walks the tree lazily depth-first, yielding each view before its children. A null view
        /// yields nothing.
        /// </summary>
        public IEnumerable<View> GetChildrenRecursively(View v)
        {

            if (v == null)
                yield break;
            yield return v;

            var grp = v as ViewGroup;
            if (grp != null)
            {
                for (int i = 0; i < grp.ChildCount; i++)
                {
                    foreach (var c in GetChildrenRecursively(grp.GetChildAt(i)))
                        yield return c;
                }
            }
        }
    }
}
