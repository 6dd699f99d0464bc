// Stand-in for AndroidX.RecyclerView and AndroidX.ViewPager2: a recycler view that asks its adapter to create and bind a holder for every item in each layout pass, with a simple geometry for scrolling and touches, and a pager showing one page.
using Android.Content;
using Android.Graphics;
using Android.Stub;
using Android.Util;
using Android.Views;
using AndroidX.Fragment.App;

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>
    /// A list of items from an adapter. Every item is laid out (no recycling), one below the
    /// other, each <see cref="ItemHeight"/> pixels high; scrolling moves a pixel offset.
    /// </summary>
    public class RecyclerView : Android.Views.ViewGroup, ILaidOut, ITouchInterceptor
    {
        public const int NoPosition = -1;
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        internal const int ItemHeight = 200;

        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        private readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        private readonly List<IOnItemTouchListener> _touchListeners = new List<IOnItemTouchListener>();
        private readonly RecycledViewPool _pool = new RecycledViewPool();
        private Adapter? _adapter;
        private LayoutManager? _layoutManager;
        private bool _dirty;
        private int _scrollOffset;

        public RecyclerView(Context? context) : base(context)
        {
        }

        public RecyclerView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public bool NestedScrollingEnabled { get; set; } = true;

        public Adapter? GetAdapter() => _adapter;

        public void SetAdapter(Adapter? adapter)
        {
            _adapter?.Observers.Remove(this);
            _adapter = adapter;
            adapter?.Observers.Add(this);
            // Unlike AndroidX, which recycles views and binds only the items that fit on screen,
            // this stub creates or rebinds a holder and a child view for every adapter position in
            // each layout pass.
            foreach (var holder in _holders) RemoveView(holder.ItemView);
            _holders.Clear();
            MarkDirty();
        }

        public LayoutManager? GetLayoutManager() => _layoutManager;

        public void SetLayoutManager(LayoutManager? layoutManager)
        {
            _layoutManager = layoutManager;
            if (layoutManager != null) layoutManager.Recycler = this;
            MarkDirty();
        }

        public RecycledViewPool GetRecycledViewPool() => _pool;

        public void AddItemDecoration(ItemDecoration decoration) => _decorations.Add(decoration);

        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);

        internal void MarkDirty()
        {
            _dirty = true;
            Device.RequestLayout();
        }

        /// <summary>
        /// The layout pass: the layout manager lays the children out from the adapter.
        /// </summary>
        void ILaidOut.Layout()
        {
            if (!_dirty || _adapter == null || _layoutManager == null) return;
            _dirty = false;
            _layoutManager.OnLayoutChildren(new Recycler(), new State(_adapter.ItemCount));
        }

        /// <summary>
        /// Creates (or re-binds) a holder for each position.
        /// </summary>
        internal void Fill()
        {
            var adapter = _adapter!;
            var count = adapter.ItemCount;
            while (_holders.Count > count)
            {
                var last = _holders[^1];
                _holders.RemoveAt(_holders.Count - 1);
                RemoveView(last.ItemView);
            }

            for (var position = 0; position < count; position++)
            {
                var viewType = adapter.GetItemViewType(position);
                var holder = position < _holders.Count ? _holders[position] : null;
                if (holder == null || holder.ItemViewType != viewType)
                {
                    if (holder != null) RemoveView(holder.ItemView);
                    holder = adapter.OnCreateViewHolder(this, viewType);
                    holder.ItemViewType = viewType;
                    if (position < _holders.Count)
                        _holders[position] = holder;
                    else
                        _holders.Add(holder);
                    holder.ItemView.Parent?.RemoveView(holder.ItemView);
                    AddView(holder.ItemView, position);
                }

                holder.Position = position;
                holder.Owner = this;
                holder.ItemView.Top = position * ItemHeight - _scrollOffset;
                adapter.OnBindViewHolder(holder, position);
                // The offsets an item decoration writes here are thrown away, so decorations never
                // change item positions as they do in AndroidX.
                var offsets = new Rect();
                foreach (var decoration in _decorations) decoration.GetItemOffsets(offsets, holder.ItemView, this, new State(count));
            }

            _scrollOffset = Math.Clamp(_scrollOffset, 0, MaxScroll);
        }

        private int ContentHeight => (_adapter?.ItemCount ?? 0) * ItemHeight;

        private int MaxScroll => Math.Max(0, ContentHeight - Height);

        public override bool CanScrollVertically(int direction) => direction > 0 ? _scrollOffset < MaxScroll : _scrollOffset > 0;

        public int ComputeVerticalScrollOffset() => _scrollOffset;

        public int ComputeVerticalScrollRange() => ContentHeight;

        /// <summary>
        /// Scrolls by <paramref name="dy"/> pixels (within the content), telling the scroll
        /// listeners as a finger drag does.
        /// </summary>
        public void ScrollBy(int dx, int dy)
        {
            var before = _scrollOffset;
            _scrollOffset = Math.Clamp(_scrollOffset + dy, 0, MaxScroll);
            // Unlike AndroidX, where a programmatic scrollBy leaves the scroll state idle, this
            // stub reports a drag state before the scroll and an idle state after it.
            foreach (var listener in _scrollListeners.ToList()) listener.OnScrollStateChanged(this, ScrollStateDragging);
            foreach (var listener in _scrollListeners.ToList()) listener.OnScrolled(this, dx, _scrollOffset - before);
            foreach (var listener in _scrollListeners.ToList()) listener.OnScrollStateChanged(this, ScrollStateIdle);
        }

        public void ScrollToPosition(int position)
        {
            _scrollOffset = Math.Clamp(position * ItemHeight, 0, MaxScroll);
            foreach (var listener in _scrollListeners.ToList()) listener.OnScrolled(this, 0, 0);
        }

        internal int FirstVisiblePosition => _holders.Count == 0 ? NoPosition : Math.Min(_holders.Count - 1, _scrollOffset / ItemHeight);

        public View? FindChildViewUnder(float x, float y)
        {
            var position = (int)((y + _scrollOffset) / ItemHeight);
            return y >= 0 && position < _holders.Count ? _holders[position].ItemView : null;
        }

        public int GetChildAdapterPosition(View child) => _holders.FindIndex(h => h.ItemView == child);

        public ViewHolder? FindViewHolderForAdapterPosition(int position) => position >= 0 && position < _holders.Count ? _holders[position] : null;

        bool ITouchInterceptor.InterceptTouch(View target, MotionEventActions action)
        {
            if (_touchListeners.Count == 0) return false;
            View? item = target;
            while (item != null && item.Parent != this) item = item.Parent;
            var position = item == null ? -1 : GetChildAdapterPosition(item);
            if (position < 0) return false;
            // Listeners get a made-up event at x 1 and the vertical centre of the touched item,
            // instead of the real touch coordinates as in AndroidX.
            var e = new MotionEvent(action, 1, position * ItemHeight - _scrollOffset + ItemHeight / 2);
            foreach (var listener in _touchListeners.ToList())
            {
                if (listener.OnInterceptTouchEvent(this, e))
                {
                    listener.OnTouchEvent(this, e);
                    return true;
                }
            }

            return false;
        }

        internal override string Describe() => _adapter == null ? string.Empty : $"items={_adapter.ItemCount}";

        /// <summary>
        /// Makes a holder for each item view and binds an item's data into it.
        /// </summary>
        public abstract class Adapter : Java.Lang.Object
        {
            internal List<RecyclerView> Observers { get; } = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => NoPosition;

            public void NotifyDataSetChanged()
            {
                foreach (var recycler in Observers) recycler.MarkDirty();
            }

            /// <summary>
            /// Unlike AndroidX, which updates only the changed item, this stub marks the whole list
            /// for a full re-layout.
            /// </summary>
            public void NotifyItemChanged(int position) => NotifyDataSetChanged();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            public View ItemView { get; }

            internal int Position { get; set; } = NoPosition;

            internal RecyclerView? Owner { get; set; }

            public int ItemViewType { get; internal set; }

            public int AdapterPosition => Owner == null ? NoPosition : Position;

            public int LayoutPosition => Position;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView? Recycler { get; set; }

            public virtual void OnLayoutChildren(Recycler recycler, State state) => Recycler?.Fill();

            public int ChildCount => Recycler?.ChildCount ?? 0;

            public View? GetChildAt(int index) => Recycler?.GetChildAt(index);

            public View? FindViewByPosition(int position) => Recycler?.FindViewHolderForAdapterPosition(position)?.ItemView;

            public int ItemCount => Recycler?.GetAdapter()?.ItemCount ?? 0;
        }

        public sealed class Recycler : Java.Lang.Object
        {
        }

        public sealed class State : Java.Lang.Object
        {
            internal State(int itemCount)
            {
                ItemCount = itemCount;
            }

            public int ItemCount { get; }
        }

        public class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
            }

            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state)
            {
            }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }

            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }
        }

        public interface IOnItemTouchListener
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);

            void OnTouchEvent(RecyclerView rv, MotionEvent e);

            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
        }

        public class RecycledViewPool : Java.Lang.Object
        {
            /// <summary>
            /// The pool holds nothing in this stub, so clearing it has no effect, unlike AndroidX,
            /// which drops the views it has kept.
            /// </summary>
            public void Clear()
            {
            }
        }

        internal override Android.Views.ViewGroup.LayoutParams GenerateLayoutParams(Android.Views.ViewGroup.LayoutParams source) => source as LayoutParams ?? new LayoutParams(source);

        public new class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(Android.Views.ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context? context) : this(context, Vertical, false)
        {
        }

        /// <summary>
        /// Orientation and reverse layout are stored but never used, so items are always laid out
        /// top to bottom, unlike AndroidX.
        /// </summary>
        public LinearLayoutManager(Context? context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public void ScrollToPosition(int position) => Recycler?.ScrollToPosition(position);

        public int FindFirstVisibleItemPosition() => Recycler?.FirstVisiblePosition ?? RecyclerView.NoPosition;
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        /// <summary>
        /// This decoration adds no offsets and draws no dividers, unlike AndroidX, which draws a
        /// divider between items.
        /// </summary>
        public DividerItemDecoration(Context? context, int orientation)
        {
            Orientation = orientation;
        }

        public int Orientation { get; }
    }

    /// <summary>
    /// Snaps a horizontal list to one item; scrolling is by whole items here anyway.
    /// </summary>
    public class PagerSnapHelper : Java.Lang.Object
    {
        /// <summary>
        /// This is an empty body, so no snapping is attached, unlike AndroidX, which snaps the list
        /// to one item after a fling.
        /// </summary>
        public void AttachToRecyclerView(RecyclerView? recyclerView)
        {
        }
    }
}

namespace AndroidX.ViewPager2.Adapter
{
    /// <summary>
    /// Pages as fragments: the pager asks for the fragment of the page it shows.
    /// </summary>
    public abstract class FragmentStateAdapter : Java.Lang.Object
    {
        /// <summary>
        /// The lifecycle argument is ignored here, while AndroidX uses it to manage the fragments'
        /// lifecycle states.
        /// </summary>
        protected FragmentStateAdapter(FragmentManager fragmentManager, AndroidX.Lifecycle.Lifecycle lifecycle)
        {
            FragmentManager = fragmentManager;
        }

        protected FragmentStateAdapter(FragmentActivity activity) : this(activity.SupportFragmentManager, activity.Lifecycle)
        {
        }

        internal FragmentManager FragmentManager { get; }

        internal Dictionary<int, AndroidX.Fragment.App.Fragment> Created { get; } = new Dictionary<int, AndroidX.Fragment.App.Fragment>();

        public abstract int ItemCount { get; }

        public abstract AndroidX.Fragment.App.Fragment CreateFragment(int position);

        public void NotifyDataSetChanged() => Device.RequestLayout();
    }
}

namespace AndroidX.ViewPager2.Widget
{
    /// <summary>
    /// Shows one page of its adapter at a time; changing page tells the callbacks.
    /// </summary>
    public class ViewPager2 : Android.Views.ViewGroup, ILaidOut
    {
        private readonly List<OnPageChangeCallback> _callbacks = new List<OnPageChangeCallback>();
        private AndroidX.ViewPager2.Adapter.FragmentStateAdapter? _adapter;
        private int _shown = -1;
        private int _current;

        public ViewPager2(Context? context) : base(context)
        {
        }

        public ViewPager2(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public AndroidX.ViewPager2.Adapter.FragmentStateAdapter? Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                _shown = -1;
                _current = 0;
                Device.RequestLayout();
            }
        }

        public int CurrentItem
        {
            get => _current;
            set => SetCurrentItem(value, false);
        }

        /// <summary>
        /// The smooth-scroll flag is ignored and no page-scroll callbacks fire, unlike ViewPager2,
        /// which can animate the change.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            var count = _adapter?.ItemCount ?? 0;
            if (count == 0) return;
            item = Math.Clamp(item, 0, count - 1);
            if (item == _current && _shown >= 0) return;
            _current = item;
            foreach (var callback in _callbacks.ToList()) callback.OnPageSelected(item);
            Device.RequestLayout();
        }

        public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Add(callback);

        public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Remove(callback);

        void ILaidOut.Layout()
        {
            if (_adapter == null || _adapter.ItemCount == 0 || _shown == _current) return;
            var first = _shown < 0;
            _shown = _current;
            if (!_adapter.Created.TryGetValue(_current, out var fragment))
            {
                fragment = _adapter.CreateFragment(_current);
                _adapter.Created[_current] = fragment;
            }

            _adapter.FragmentManager.BeginTransaction().Replace(Id, fragment, "f" + _current).CommitNow();
            if (first)
            {
                foreach (var callback in _callbacks.ToList()) callback.OnPageSelected(_current);
            }
        }

        internal override string Describe() => _adapter == null ? string.Empty : $"page {_current + 1}/{_adapter.ItemCount}";

        public abstract class OnPageChangeCallback : Java.Lang.Object
        {
            public virtual void OnPageSelected(int position)
            {
            }
        }
    }
}
