/*
 * Shows the buyable product categories as tappable rows. Tapping a row opens the purchase card for
 * that category, passing along the zones, traffic type ids and ticket-save setting this card was
 * given. The parameterized constructor stores those inputs, and OnCreateView builds the list from
 * the categories. OnCardShow then moves accessibility focus to the first row or, when there are no
 * rows, clears the card stack after a short delay.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Droid.Cards
{
    public class BuyTicketTypeCardFragment : BaseCardFragment
    {
        private IEnumerable<BuyableProductCategory> _productCategoryWithIssueTicketProperties;
        private IEnumerable<ZonePresentationV2> _zones;
        /// <summary>
        /// Passed unchanged to the purchase card. It defaults to DisableTicketSave.No when the
        /// caller leaves it out.
        /// </summary>
        private readonly DisableTicketSave _disableTicketSave;
        private RecyclerView _recyclerView;
        private List<int> _trafficTypeIds;
        public BuyTicketTypeCardFragment()
        {
            Title = Strings.ChooseticketcardChooseticketHeader;
            IsMovable = false;
        }

        public BuyTicketTypeCardFragment(IEnumerable<BuyableProductCategory> productCategoryWithIssueTicketProperties,
           IEnumerable<ZonePresentationV2> zones,
            List<int> trafficTypeIds,
            DisableTicketSave disableTicketSave = DisableTicketSave.No) : this()
        {
            _productCategoryWithIssueTicketProperties = productCategoryWithIssueTicketProperties;
            _zones = zones;
            _disableTicketSave = disableTicketSave;            
            _trafficTypeIds = trafficTypeIds;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.cards_ticketchoice, container, false);

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.ticketchoicelist);

            // A null category collection becomes an empty list instead of an exception. The
            // recycler then has no rows, which sends OnCardShow down its pop-all path.
            var productCategories = _productCategoryWithIssueTicketProperties != null ? _productCategoryWithIssueTicketProperties.ToList()
                : new List<BuyableProductCategory>();
            var adapter = new TicketTypeRecyclerViewAdapter(productCategories);
            adapter.ItemClick += RecyclerItemClick;
            _recyclerView.SetAdapter(adapter);

            var layoutManager = new LinearLayoutManager(Context);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.AddItemDecoration(new DividerItemDecoration(_recyclerView.Context, layoutManager.Orientation));

            return view;
        }

        private void RecyclerItemClick(object sender, EventArgs e)
        {
            // The sender is taken to be the tapped row's TicketTypeViewHolder, and its
            // ProductCategory chooses which category the next card opens for.
            NavigationManager.Show(new BuyTicketCardFragment((sender as TicketTypeViewHolder).ProductCategory, _zones, _trafficTypeIds, true, _disableTicketSave), true, false);
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            // ChildCount counts the rows currently laid out. Zero means there is nothing to
            // choose, so instead of focusing a row the whole card stack is popped 500 ms later.
            if (_recyclerView.ChildCount > 0)
            {
                _recyclerView.GetChildAt(0).SendAccessibilityEvent(global::Android.Views.Accessibility.EventTypes.ViewFocused);
            }
            else
            {
                var handler = new Handler();
                handler.PostDelayed(() =>
                {
                    NavigationManager.PopAll();
                },   500);
            }

            SetScreenAnalytics(AnalyticsConstants.Screen.PickTicket, Class.SimpleName);
        }
    }
}
