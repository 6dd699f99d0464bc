/*
 * Lists predefined ticket presentations for one of two sources: the top-level special products, or
 * the contents of a single PredefinedGroup. When Constants enables them, medical-trip and voucher
 * entries are appended to the top-level list. The list is filled in OnCreate, then OnCreateView
 * hands that same list to the adapter. The click handler looks items up in the list by Id to
 * choose the next card: voucher redemption, a nested instance of this card for a group, or a
 * purchase card. Purchase needs a stored user; otherwise a confirm modal leads to account
 * creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO.PredefinedProduct;
using PredefinedProduct = PELVARA.App.Portable.Business.Entities.PredefinedProduct;

namespace PELVARA.App.Droid.Cards
{
    internal class PredefinedProductsCardFragment : BaseCardFragment
    {
        private RecyclerView _predefinedProductsList;
        private IList<IPredefinedPresentation> _predefinedPresentations;
        /// <summary>
        /// Null means the top-level list. Being readonly, it is set only by a constructor.
        /// </summary>
        private readonly PredefinedGroup _group;

        public PredefinedProductsCardFragment()
        {
            Title = Strings.SpecialticketscardSpecialticketsHeader;
            IsMovable = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor for the default title, then replaces the title
        /// with the group's Title when a group is given. Passing null leaves the same state as the
        /// parameterless constructor.
        /// </summary>
        public PredefinedProductsCardFragment(PredefinedGroup group = null)
            : this()
        {
            IsMovable =false;
            _group = group;

            if (_group != null)
            {
                Title = _group.Title;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Android calls OnCreate before OnCreateView, so the list exists by the time the
            // adapter is built from it.
            GetData();
        }

        public override View OnCreateView(LayoutInflater inflater,
                                          ViewGroup container,
                                          Bundle savedInstanceState)
        {
            var view = inflater.Inflate(
                Resource.Layout.card_predefined_products,
                container,
                false);

            PredefinedProductsAdapter adapter;

            // The description is made visible only for a group; the top-level list keeps the
            // layout's own visibility for it.
            if (_group != null)
            {
                var description = view.FindViewById<TextView>(Resource.Id.cardPredefined_description);
                description.Visibility = ViewStates.Visible;
                description.Text = _group.Description;
            }

            adapter = new PredefinedProductsAdapter(
                _predefinedPresentations);

            _predefinedProductsList = view.FindViewById<RecyclerView>(Resource.Id.cardPredefined_listView);
            _predefinedProductsList.SetAdapter(adapter);
            _predefinedProductsList.SetLayoutManager(
                new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            _predefinedProductsList.AddItemDecoration(new CustomMarginItemDivider(_predefinedProductsList.Context, 50));
            // A new adapter is built on each OnCreateView, and its clicks are routed to
            // OnPredefinedProductClicked.
            adapter.ItemClicked += OnPredefinedProductClicked;

            return view;
        }

        private void GetData()
        {
            if (_group == null)
            {
                // ToList makes a new mutable list, so the entries below can be added to it.
                _predefinedPresentations = PredefinedProductsHelper.Instance.GetPredefinedByType(PredefinedType.Special).ToList();

                if (Portable.Constants.Instance.IsMedicalTripEnabled)
                {
                    // The medical and voucher entries are added after the specials, so they appear
                    // at the end of the list, each with Type Unknown.
                    _predefinedPresentations.Add(new Hospital
                    {
                        Title = Strings.PredefinedProductscardMedicalHeading,
                        Subtitle = Strings.PredefinedProductscardMedicalSubTitle,
                        IconId = 2,
                        Type = PredefinedType.Unknown
                    });
                }

                if (Portable.Constants.Instance.IsVoucherEnabled)
                {
                    _predefinedPresentations.Add(new VoucherPresentation
                    {
                        Title = Strings.PredefinedProductscardVoucherCodeHeading,
                        Subtitle = Strings.PredefinedProductscardVoucherCodeSubTitle,
                        IconId = 3,
                        Type = PredefinedType.Unknown
                    });
                }
            }
            else
            {
                // The group branch adds no medical or voucher entries.
                _predefinedPresentations = PredefinedProductsHelper.Instance.GetPredefinedProductsByGroupId(_group.Id).ToList();
            }
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            SetScreenAnalytics(AnalyticsConstants.Screen.OtherPredefinedProducts,
                Class.SimpleName);
        }

        /// <summary>
        /// Checks run in order: hospital or voucher first, then group, then product. IsHospital
        /// becomes the redeem card's flag, so the voucher entry (false) opens voucher-code mode. A
        /// group opens another instance of this card with the matching PredefinedGroup, so groups
        /// can nest.
        /// </summary>
        public void OnPredefinedProductClicked(object sender, PredefinedPresentationEventArgs e)
        {
            if (e.IsHospital || e.IsVoucher)
                NavigationManager.Show(new RedeemVoucherCardFragment(e.IsHospital));
            else if (e.IsGroup)
                NavigationManager.Show(new PredefinedProductsCardFragment(_predefinedPresentations.FirstOrDefault(t => t.Id == e.Id && t is PredefinedGroup) as PredefinedGroup));
            else
            {
                if (!BellaUserHelper.Instance.Exists())
                {
                    NavigationManager.ShowConfirmModal(
                        Strings.NoaccountmodalNoaccountHeader,
                        Strings.NoaccountmodalNoaccountText, RedirectToRegister);
                }
                else
                {
                    // Matching on both Id and type keeps a group that shares the Id from being
                    // chosen.
                    var predefinedProduct =
                        (PredefinedProduct)_predefinedPresentations.FirstOrDefault(t =>
                            t.Id == e.Id && t is PredefinedProduct);

                    // With more than one category the user picks a type first. With a single one,
                    // for example one category, the buy card opens directly with that category.
                    if (predefinedProduct.BuyableProductCategories.Count() > 1)
                    {
                        NavigationManager.Show(new BuyTicketTypeCardFragment(predefinedProduct.BuyableProductCategories,
                            predefinedProduct.Zones,
                            new List<int>(),
                            Portable.Business.Enums.DisableTicketSave.PredefinedHillerod));
                    }
                    else
                    {
                        NavigationManager.Show(new BuyTicketCardFragment(predefinedProduct.BuyableProductCategories.First(),
                            predefinedProduct.Zones,
                            new List<int>(),
                            true,
                            Portable.Business.Enums.DisableTicketSave.PredefinedHillerod));
                    }
                }
            }
        }

        /// <summary>
        /// Called by the no-account modal from the purchase branch.
        /// </summary>
        private void RedirectToRegister(object sender, EventArgs e)
        {
            NavigationManager.Show(new CreateAccountCardFragment(), putCurrentOnStack: false);
        }
    }
}
