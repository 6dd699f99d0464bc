// Stand-in for Google.Android.Material: the bottom navigation bar built from its menu, bottom-sheet behaviour with its states and callbacks, and tabs with their mediator.
using Android.Content;
using Android.Content.Res;
using Android.Stub;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Navigation
{
    /// <summary>
    /// A bar of items from a menu resource (app:menu); tapping an item selects it when the
    /// listener agrees.
    /// </summary>
    public class NavigationBarView : FrameLayout
    {
        private IOnItemSelectedListener? _listener;
        private int _selectedItemId = NoId;

        public NavigationBarView(Context? context) : base(context)
        {
        }

        public NavigationBarView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
            var menu = ResourceTable.Resolve(attrs?.GetAttributeValue(null, "menu"));
            var doc = ResourceTable.GetXml(menu);
            if (doc == null) return;
            const string ns = "http://schemas.android.com/apk/res/android";
            foreach (var item in doc.Root!.Elements("item"))
            {
                var id = ResourceTable.Resolve((string?)item.Attribute(System.Xml.Linq.XName.Get("id", ns)));
                var menuItem = new MenuItem(id, (string?)item.Attribute(System.Xml.Linq.XName.Get("title", ns))) { Owner = this };
                Menu.Items.Add(menuItem);
                var view = new BottomNavigation.BottomNavigationItemView(context, this, menuItem) { Id = id };
                AddView(view);
            }

            if (Menu.Items.Count > 0)
            {
                _selectedItemId = Menu.Items[0].ItemId;
                Menu.Items[0].SetChecked(true);
            }
        }

        public NavigationMenu Menu { get; } = new NavigationMenu();

        public int SelectedItemId
        {
            get => _selectedItemId;
            set
            {
                var item = Menu.FindItem(value);
                if (item != null) Select((MenuItem)item);
            }
        }

        public void SetOnItemSelectedListener(IOnItemSelectedListener? listener) => _listener = listener;

        internal void Select(MenuItem item)
        {
            if (_listener != null && !_listener.OnNavigationItemSelected(item)) return;
            foreach (var other in Menu.Items) other.SetChecked(other == item);
            _selectedItemId = item.ItemId;
        }

        public interface IOnItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        internal sealed class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int id, string? title)
            {
                ItemId = id;
                TitleFormatted = title;
            }

            public int ItemId { get; }

            public string? TitleFormatted { get; private set; }

            public bool IsChecked { get; private set; }

            public IMenuItem SetTitle(string? title)
            {
                TitleFormatted = title;
                return this;
            }

            internal NavigationBarView? Owner { get; init; }

            public IMenuItem SetChecked(bool isChecked)
            {
                IsChecked = isChecked;
                // The items are one exclusive group, as on Android: checking one unchecks the others and selects it.
                if (isChecked && Owner != null)
                {
                    foreach (var other in Owner.Menu.Items.Where(o => o != this)) other.IsChecked = false;
                    Owner._selectedItemId = ItemId;
                }

                return this;
            }
        }

        public sealed class NavigationMenu : Java.Lang.Object, IMenu
        {
            internal List<MenuItem> Items { get; } = new List<MenuItem>();

            public int Size() => Items.Count;

            public IMenuItem GetItem(int index) => Items[index];

            public IMenuItem? FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : Navigation.NavigationBarView
    {
        public BottomNavigationView(Context? context) : base(context)
        {
        }

        public BottomNavigationView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public void SetOnNavigationItemSelectedListener(IOnNavigationItemSelectedListener? listener) =>
            SetOnItemSelectedListener(listener == null ? null : new Adapter(listener));

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        private sealed class Adapter : Java.Lang.Object, Navigation.NavigationBarView.IOnItemSelectedListener
        {
            private readonly IOnNavigationItemSelectedListener _listener;

            public Adapter(IOnNavigationItemSelectedListener listener)
            {
                _listener = listener;
            }

            public bool OnNavigationItemSelected(IMenuItem item) => _listener.OnNavigationItemSelected(item);
        }
    }

    /// <summary>
    /// One item of the bar; a tap selects its menu item.
    /// </summary>
    public class BottomNavigationItemView : FrameLayout
    {
        private readonly Navigation.NavigationBarView? _bar;
        private readonly Navigation.NavigationBarView.MenuItem? _item;

        public BottomNavigationItemView(Context? context) : base(context)
        {
        }

        internal BottomNavigationItemView(Context? context, Navigation.NavigationBarView bar, Navigation.NavigationBarView.MenuItem item) : base(context)
        {
            _bar = bar;
            _item = item;
            Clickable = true;
            Click += (s, e) =>
            {
                if (Clickable) _bar.Select(_item);
            };
        }

        internal override string Describe() => _item == null ? string.Empty : $"\"{_item.TitleFormatted}\"{(_item.IsChecked ? " (selected)" : string.Empty)}";
    }
}

namespace Google.Android.Material.BottomSheet
{
    /// <summary>
    /// The state of a bottom sheet (expanded, collapsed, hidden); a hidden sheet is off the
    /// screen. Each state change tells the callbacks on the UI thread.
    /// </summary>
    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;
        public const int StateHidden = 5;
        public const int PeekHeightAuto = -1;

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<View, BottomSheetBehavior> Behaviors = new System.Runtime.CompilerServices.ConditionalWeakTable<View, BottomSheetBehavior>();
        private readonly View _sheet;
        private readonly List<BottomSheetCallback> _callbacks = new List<BottomSheetCallback>();
        private int _state = StateCollapsed;

        private BottomSheetBehavior(View sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// Any view gets a behaviour, made on first use and kept while the view lives; Material
        /// throws IllegalArgumentException when the view is not a child of a CoordinatorLayout or
        /// has no BottomSheetBehavior.
        /// </summary>
        public static BottomSheetBehavior From(View view) => Behaviors.GetValue(view, v => new BottomSheetBehavior(v));

        public int State
        {
            get => _state;
            set
            {
                if (value == StateHidden && !Hideable) throw new Java.Lang.IllegalArgumentException("Cannot hide a non-hideable sheet");
                if (_state == value) return;
                _state = value;
                _sheet.HiddenByBehavior = value == StateHidden;
                Device.RequestLayout();
                global::Android.OS.Looper.MainLooper.Enqueue(() =>
                {
                    if (_state != value) return;
                    foreach (var callback in _callbacks.ToList())
                    {
                        // Each change gives one OnSlide with the end offset (1 expanded, 0
                        // collapsed, -1 hidden), then OnStateChanged; Material reports offsets as
                        // the sheet moves and passes through the settling state first.
                        callback.OnSlide(_sheet, value == StateExpanded ? 1f : value == StateHidden ? -1f : 0f);
                        callback.OnStateChanged(_sheet, value);
                    }
                }, 0, this);
            }
        }

        public bool Hideable { get; set; }

        public bool Draggable { get; set; } = true;

        public int PeekHeight { get; set; } = PeekHeightAuto;

        public void SetPeekHeight(int peekHeight) => PeekHeight = peekHeight;

        public void SetPeekHeight(int peekHeight, bool animate) => PeekHeight = peekHeight;

        public void AddBottomSheetCallback(BottomSheetCallback callback) => _callbacks.Add(callback);

        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float newState);

            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>
    /// A row of tabs (the intro's page dots).
    /// </summary>
    public class TabLayout : LinearLayout
    {
        private readonly List<Tab> _tabs = new List<Tab>();

        public TabLayout(Context? context) : base(context)
        {
        }

        public TabLayout(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public int SelectedTabPosition { get; internal set; } = -1;

        public Tab NewTab() => new Tab(this);

        /// <summary>
        /// The tab is only appended: nothing is selected; Material selects the first tab added to
        /// an empty layout.
        /// </summary>
        public void AddTab(Tab tab) => _tabs.Add(tab);

        public void RemoveAllTabs() => _tabs.Clear();

        internal override string Describe() => _tabs.Count == 0 ? string.Empty : $"tab {SelectedTabPosition + 1}/{_tabs.Count}";

        public class Tab : Java.Lang.Object
        {
            internal Tab(TabLayout parent)
            {
                Parent = parent;
            }

            public TabLayout Parent { get; }

            public string? Text { get; private set; }

            public int Icon { get; private set; }

            public Tab SetText(string? text)
            {
                Text = text;
                return this;
            }

            public Tab SetIcon(int resId)
            {
                Icon = resId;
                return this;
            }
        }
    }

    /// <summary>
    /// Keeps a tab layout in step with a pager: one tab a page, the selected tab following the
    /// page.
    /// </summary>
    public class TabLayoutMediator : Java.Lang.Object
    {
        private readonly TabLayout _tabs;
        private readonly AndroidX.ViewPager2.Widget.ViewPager2 _pager;
        private readonly ITabConfigurationStrategy _strategy;

        public TabLayoutMediator(TabLayout tabLayout, AndroidX.ViewPager2.Widget.ViewPager2 viewPager, ITabConfigurationStrategy tabConfigurationStrategy)
        {
            _tabs = tabLayout;
            _pager = viewPager;
            _strategy = tabConfigurationStrategy;
        }

        public void Attach()
        {
            _tabs.RemoveAllTabs();
            // A missing adapter gives no tabs here; Material throws IllegalStateException when
            // attaching before the pager has an adapter.
            var count = _pager.Adapter?.ItemCount ?? 0;
            for (var i = 0; i < count; i++)
            {
                var tab = _tabs.NewTab();
                _strategy.OnConfigureTab(tab, i);
                _tabs.AddTab(tab);
            }

            _tabs.SelectedTabPosition = count == 0 ? -1 : _pager.CurrentItem;
            // Only page changes reach the tabs; Material also selects the pager's page when a tab
            // is selected and redraws the tabs when the adapter's data changes.
            _pager.RegisterOnPageChangeCallback(new Follow(_tabs));
        }

        private sealed class Follow : AndroidX.ViewPager2.Widget.ViewPager2.OnPageChangeCallback
        {
            private readonly TabLayout _tabs;

            public Follow(TabLayout tabs)
            {
                _tabs = tabs;
            }

            public override void OnPageSelected(int position) => _tabs.SelectedTabPosition = position;
        }

        public interface ITabConfigurationStrategy
        {
            void OnConfigureTab(TabLayout.Tab tab, int position);
        }
    }
}
