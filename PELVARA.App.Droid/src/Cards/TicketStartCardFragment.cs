/*
 * Builds the start card for choosing a ticket. It has one button that opens journey search, one
 * that opens the preset-products card, and a list of preset and favourite tickets. The list is
 * loaded in the background when the view is created and is pushed into the adapter once it
 * arrives. Tapping a row first requires a registered user. A popular preset then opens a
 * ticket-type chooser or a buy card, and a favourite is loaded from storage before its buy card
 * opens.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;
using PELVARA.App.Portable.Business.Interfaces;
using System.Linq;
using PELVARA.Bob.DTO;
using System;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.Cards
{
    public class TicketStartCardFragment : BaseCardFragment
    {
        View _view;
        CategoryButton _searchJourneyButton;
        CategoryButton _predefinedButton;
        PredefinedTicketsAdapter _adapter;
        RecyclerView _predefinedProductsList;
        PredefinedPresentationEventArgs _eventArgs;
        IEnumerable<IPredefinedPresentation> _predefinedPresentations = new List<IPredefinedPresentation>();
        /// <summary>
        /// Set only by the second constructor, so it is null when the card is built with the
        /// parameterless one. It is passed on unchanged to the buy cards opened for popular
        /// presets.
        /// </summary>
        List<int> _trafficTypeIds;

        public TicketStartCardFragment()
        {
            Title = Strings.ChooseticketcardChooseticketHeader;
            IsMovable = false;
        }

        public TicketStartCardFragment(List<int> trafficTypeIds)
        {
            Title = Strings.ChooseticketcardChooseticketHeader;
            IsMovable = false;
            _trafficTypeIds = trafficTypeIds;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.choose_ticket, container, false);

            // The load runs without being awaited, so the adapter below may be built from the empty
            // list set in the field initialiser; the load hands the loaded list to that adapter.
            GetPredefinedTicketsAsync().FireAndForgetSafeAsync(typeof(PickJourneyCardFragment));
            SetUpPredefinedTicketsAdapter();

            _searchJourneyButton = _view.FindViewById<CategoryButton>(Resource.Id.btn_search_journey);
            _searchJourneyButton.Text = Strings.ChooseticketcardSearchjourneyButton;

            _searchJourneyButton.Click += OnSearchJourneyClicked;

            _predefinedButton = _view.FindViewById<CategoryButton>(Resource.Id.btn_predefined);
            _predefinedButton.Text = Strings.ChooseticketcardSpecialticketsButton;
            _predefinedButton.Click += OnPredefinedClicked;

            var descriptionLabel = _view.FindViewById<TextView>(Resource.Id.text_label_predefined_description);
            var labelText = Strings.ChooseticketcardSpecialticketsdescriptionText;


            if (string.IsNullOrWhiteSpace(labelText) || string.IsNullOrEmpty(labelText))
                descriptionLabel.Visibility = ViewStates.Invisible;
            else
                descriptionLabel.Text = labelText;

            return _view;
        }

        async Task GetPredefinedTicketsAsync()
        {
            // This replaces the whole sequence the field held before. The click handler searches
            // this field, so taps made before the load finishes search the empty initial list.
            _predefinedPresentations = await PredefinedProductsHelper.Instance.GetPredefinedAndFavorites(); 
            // The adapter was built from the list as it was before the load; it gets the loaded one.
            if (_adapter != null) _adapter.Data = _predefinedPresentations.ToList();
        }

        void OnPredefinedClicked(object sender, EventArgs e)
        {
            NavigationManager.Show(new PredefinedProductsCardFragment());
        }

        void OnSearchJourneyClicked(object sender, System.EventArgs e)
        {
            NavigationManager.Show(new SearchStopPointCardFragment(false));
        }

        void SetUpPredefinedTicketsAdapter()
        {
            // The adapter must exist before the list view is wired, and the load above later
            // replaces its Data.
            _adapter = new PredefinedTicketsAdapter(_predefinedPresentations);
            _predefinedProductsList = _view.FindViewById<RecyclerView>(Resource.Id.predefined_tickets_list);
            _predefinedProductsList.SetAdapter(_adapter);

            var layoutManager = new LinearLayoutManager(Context);
            _predefinedProductsList.SetLayoutManager(layoutManager);
            _predefinedProductsList.AddItemDecoration(new CustomMarginItemDivider(_predefinedProductsList.Context, 50));

            // Rows report clicks through this event. The view holder passes the adapter position,
            // and the adapter turns it into the id and type this card reads.
            _adapter.ItemClicked += OnPopularTicketClicked;
        }

        async void OnPopularTicketClicked(object sender, PredefinedPresentationEventArgs e)
        {
            // An unregistered user only sees a confirm modal whose confirm action opens account
            // creation. The tapped ticket is not opened in that case.
            if (!CheckUserRegistered(e))
            {
                return;
            }

            // Looks the item up by id among the loaded presentations that are preset products, so
            // another kind of entry with the same id is passed over.
            var predefinedProduct = _predefinedPresentations.FirstOrDefault(t => t.Id == e.Id && t is Portable.Business.Entities.PredefinedProduct) as Portable.Business.Entities.PredefinedProduct;

            // For example, a product with three buyable categories opens the type chooser, and one
            // with exactly one category goes straight to its buy card. Zero categories, or no
            // matching product at all, makes First or the dereference throw, and the catch shows
            // the error modal.
            if (e.Type == Bob.DTO.PredefinedProduct.PredefinedType.Popular)
            {
                try
                {
                    if (predefinedProduct.BuyableProductCategories.Count() > 1)
                    {
                        NavigationManager.Show(new BuyTicketTypeCardFragment(
                            predefinedProduct.BuyableProductCategories,
                            predefinedProduct.Zones,
                            _trafficTypeIds,
                            Portable.Business.Enums.DisableTicketSave.PopularTicket));
                    }
                    else
                    {
                        NavigationManager.Show(new BuyTicketCardFragment(
                        predefinedProduct.BuyableProductCategories.First(),
                        predefinedProduct.Zones,
                        _trafficTypeIds,
                        true,
                        Portable.Business.Enums.DisableTicketSave.PopularTicket));
                    }
                }
                catch (Exception)
                {
                    NavigationManager.HideLoaderModal();
                    NavigationManager.ShowErrorModal(Strings.ErrorTicketnotloadedMessage);
                }
            }
            else if (e.Type == Bob.DTO.PredefinedProduct.PredefinedType.Favorite)
            {
                // The loader stays up across three awaits that must run in order, because the
                // category and zone lookups both need the favourite ticket loaded first.
                NavigationManager.ShowLoaderModal(Strings.wait, "");
                try
                {
                    var favoriteTicket = await FavoriteTicketHelper.Instance.GetFavoriteTicketAsync(e.Id);
                    var buyableProductCategory = await FavoriteTicketHelper.Instance.GetBuyableProductCategoryForFavoriteTicketAsync(favoriteTicket);
                    var zonePresentations = await FavoriteTicketHelper.Instance.GetZonePresentationsAsync(favoriteTicket.ZoneIds);

                    // The loader is hidden before the buy card is shown. The catch hides it as
                    // well, so it is not left on screen after a failure.
                    NavigationManager.HideLoaderModal();
                    NavigationManager.Show(new BuyTicketCardFragment(buyableProductCategory,
                    zonePresentations, favoriteTicket), false, false);
                }
                catch (Exception)
                {
                    NavigationManager.HideLoaderModal();
                    NavigationManager.ShowErrorModal(Strings.ErrorTicketnotloadedMessage);
                }
            }
        }

        bool CheckUserRegistered(PredefinedPresentationEventArgs e)
        {
            // Returns true only when a user exists. Otherwise it shows the modal and returns
            // false, and the caller stops.
            if (!BellaUserHelper.Instance.Exists())
            {
                _eventArgs = e;
                NavigationManager.ShowConfirmModal(Strings.NoaccountmodalNoaccountHeader, Strings.NoaccountmodalNoaccountText, RedirectToRegister);
                return false;
            }
            return true;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(Portable.Utilities.AnalyticsConstants.Screen.Start, Class.SimpleName);
        }

        void RedirectToRegister(object sender, System.EventArgs e)
        {
            NavigationManager.Show(new CreateAccountCardFragment(), true, true);
        }
    }
}
