/*
 * Runs the ticket purchase card. A constructor builds a BuyTicketModel from a product category and
 * zones, and may seed it from a saved favorite. OnCreateView inflates the layout, wires the
 * buttons, splits addons into mandatory and optional lists, sets up the activation toggle,
 * subscribes to model events and then starts a price refresh. The traveller, payment-method and
 * date dialogs write their choices into the model. The model's events then drive UI refreshes,
 * which are posted to the main thread. A pay tap checks the model, assigns a new reference and
 * asks for confirmation; on confirm it starts the payment helper for the chosen method without
 * awaiting it. OnCreateView needs a constructor that sets _model, and the payment-failed
 * subscription lasts only from OnCardShow until the card is hidden or closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Framework.Views.Static;
using PELVARA.App.Droid.Fragments.Common;
using PELVARA.App.Droid.Modals;
using PELVARA.App.Droid.Models;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Droid.Cards
{
    public class BuyTicketCardFragment : BaseCardFragment
    {
        /// <summary>
        /// Root view inflated in OnCreateView; every view lookup in this class goes through it.
        /// </summary>
        Android.Views.View _layout;

        /// <summary>
        /// Holds the whole buy state. Only the parameterized constructors assign it, and every
        /// handler and Update method reads it.
        /// </summary>
        private BuyTicketModel _model;
        private PayButton _payButton;
        private CategoryButton _paymentMethodButton;
        private CategoryButton _travellerCategoryButton;
        private RecyclerView _appliedSupplementRecyclerView;
        private RecyclerView _autoAppliedSupplementsRecyclerView;
        private RadioButton _activateNowButton;
        private RadioButton _activateLaterButton;
        private LinearLayout _lateActivationToggle;
        private TextView _validityTextView;
        private TextView _activateTitleTextView;
        private StandardButton _saveTicketButton;
        /// <summary>
        /// Filled by UpdateSaveFavoriteButton. An Id of 0 marks a new, unsaved ticket; any other Id
        /// marks an existing favorite that matches the current selection. The save click hands it
        /// to EditFavoriteTicketCardFragment.
        /// </summary>
        private SaveFavoriteTicketModel _saveFavoriteTicketModel;
        /// <summary>
        /// Traffic types given to the favorite lookup in UpdateSaveFavoriteButton so that a match
        /// can be found or a new favorite built.
        /// </summary>
        private IList<int> _trafficTypeIds;
        private TextView _availableSupplementsTitle, _autoAppliedSupplementsTitle;
        private TravellerSelectionModel _oldSelectionModel;
        /// <summary>
        /// Chooses how the save button behaves. The favorite constructor chains with the optional
        /// argument left out, so it gets DisableTicketSave.No.
        /// </summary>
        private readonly DisableTicketSave _disableTicketSave;

        /// <summary>
        /// Every other constructor chains through this one, so the title and the non-movable flag
        /// are always set.
        /// </summary>
        public BuyTicketCardFragment()
        {
            Title = Strings.BuyticketcardBuyticketHeader;
            IsMovable = false;
        }

        /// <summary>
        /// Use when buying new ticket
        /// </summary>
        public BuyTicketCardFragment(BuyableProductCategory productCategory, IEnumerable<ZonePresentationV2> zones, IList<int> trafficTypeIds, bool activateNow = true,
            DisableTicketSave disableTicketSave = DisableTicketSave.No) : this()
        {
            _trafficTypeIds = trafficTypeIds;
            try
            {
                _model = new BuyTicketModel(productCategory, zones);
                // Preselects the payment method stored under "preferredPayment", falling back to
                // 0. PaymentMethodCallback writes that same key, so the last method picked is
                // chosen again on the next purchase.
                _model.SetPaymentMethod(CustomApplication.GetIntPreference("preferredPayment", 0), true);
                // OnCreateView reads this to check either the "now" or the "later" radio button.
                _model.ActivateNow = activateNow;
            }
            catch (Exception)
            {
                throw;
            }
            // Read by OnSaveTicketButtonClick and UpdateSaveFavoriteButton to block or allow
            // saving a favorite.
            _disableTicketSave = disableTicketSave;
        }

        /// <summary>
        /// Use when buying ticket from saved ticket
        /// </summary>
        public BuyTicketCardFragment(BuyableProductCategory productCategory, IEnumerable<ZonePresentationV2> zones, FavoriteTicket favoriteTicket)
            : this(productCategory, zones, favoriteTicket.TrafficTypeIds, favoriteTicket.ActivateNow)
        {
            // The chained constructor has already built the model; this step applies the
            // favorite's saved selections to it. An outdated addon or a traveller failure deletes
            // the favorite, pops all cards and shows the "no saved ticket" modal. Any other
            // exception pops all cards and shows the generic error but keeps the favorite.
            try
            {
                _model.UpdateWithFavorite(favoriteTicket);
            }
            catch (AddonFromFavoriteIsOutdatedException)
            {
                NavigationManager.PopAll();
                FavoriteTicketHelper.Instance.DeleteAsync(favoriteTicket.Id);
                NavigationManager.ShowErrorModal(Strings.NosavedticketmodalNosavedticketText);
            }
            catch (CouldNotAddTravellersException)
            {
                NavigationManager.PopAll();
                FavoriteTicketHelper.Instance.DeleteAsync(favoriteTicket.Id);
                NavigationManager.ShowErrorModal(Strings.NosavedticketmodalNosavedticketText);
            }
            catch (Exception)
            {
                NavigationManager.PopAll();
                NavigationManager.ShowErrorModal(Strings.errorUnknown);
            }
        }

        /// <summary>
        /// Views are looked up and wired before RegisterModelEvents, because the event handlers
        /// touch these fields. The price refresh comes last, so the first model event finds every
        /// view ready.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _layout = inflater.Inflate(Resource.Layout.card_buyticket, container, false);
            _payButton = (PayButton)_layout.FindViewById(Resource.Id.payButton);
            // Set here from the model and refreshed by every UpdateBuyButton call.
            _payButton.ContentDescription = _model.CheckoutDescription;
            _payButton.Click += OnPayButtonClick;
            #region Header
            var ticketCategoryHeader = _layout.FindViewById<IconHeader>(Resource.Id.iconHeader);
            ticketCategoryHeader.FindViewById<TextView>(Resource.Id.iconHeaderTitle).Text = _model.ProductCategory.Name;
            ticketCategoryHeader.FindViewById<ImageView>(Resource.Id.iconHeaderIcon).SetImageResource(_model.ProductCategory.IconId.ToTicketIconResource());
            #endregion
            _saveTicketButton = _layout.FindViewById<StandardButton>(Resource.Id.saveTicketBtn);
            _saveTicketButton.Click += OnSaveTicketButtonClick;
            _saveTicketButton.ContentDescription = Strings.accessibilityEditFavoriteTicket;
            #region Validity
            _validityTextView = _layout.FindViewById<TextView>(Resource.Id.validityLabel);
            _validityTextView.Text = _model.Description;
            #endregion

            // Choose travellers
            _layout.FindViewById<TextView>(Resource.Id.travellerCategoryTitle).Text = Strings.BuyticketcardChoosetravellersLabel;
            _travellerCategoryButton = _layout.FindViewById<CategoryButton>(Resource.Id.travellerCategorySelectorButton);
            _travellerCategoryButton.Text = Strings.SharedChoosetravellerButton;
            _travellerCategoryButton.ContentDescription = Strings.BuyticketcardChoosetravellersLabel + " : " + Strings.SharedChoosetravellerButton;
            _travellerCategoryButton.IconHidden = true;
            _travellerCategoryButton.Click += TravellerButtonClick;

            _availableSupplementsTitle = _layout.FindViewById<TextView>(Resource.Id.availableSupplementsTitle);
            _availableSupplementsTitle.Text = Strings.SharedSupplementLabel;

            _appliedSupplementRecyclerView = _layout.FindViewById<RecyclerView>(Resource.Id.appliedSupplementList);

            _autoAppliedSupplementsTitle = _layout.FindViewById<TextView>(Resource.Id.autoAppliedSupplementsTitle);
            _autoAppliedSupplementsTitle.Text = Strings.SharedMandatorysupplementLabel;

            _autoAppliedSupplementsRecyclerView = _layout.FindViewById<RecyclerView>(Resource.Id.autoAppliedSupplementsList);

            // Mandatory addons go to the auto-applied list and the rest to the selectable list.
            // For example, a mandatory A and an optional B put A in the auto list and B in the
            // applied list. A list with no items is hidden together with its title.
            var autoAppliedSupplements = _model.TicketAddons.Where(a => a.IsMandatory);
            var appliedSupplements = _model.TicketAddons.Where(a => !a.IsMandatory);

            if (appliedSupplements.Any())
            {
                var appliedAdapter = new AddonAdapter(appliedSupplements.ToArray());
                _appliedSupplementRecyclerView.SetAdapter(appliedAdapter);
                var appliedLayoutManager = new LinearLayoutManager(Context);
                _appliedSupplementRecyclerView.SetLayoutManager(appliedLayoutManager);
                _appliedSupplementRecyclerView.Visibility = ViewStates.Visible;
            }
            else
            {
                _appliedSupplementRecyclerView.Visibility = ViewStates.Gone;
                _availableSupplementsTitle.Visibility = ViewStates.Gone;
            }

            if (autoAppliedSupplements.Any())
            {
                var autoAppliedAdapter = new AddonAdapter(autoAppliedSupplements.ToArray());
                _autoAppliedSupplementsRecyclerView.SetAdapter(autoAppliedAdapter);
                var autoAppliedLayoutManager = new LinearLayoutManager(Context);
                _autoAppliedSupplementsRecyclerView.SetLayoutManager(autoAppliedLayoutManager);
                _autoAppliedSupplementsRecyclerView.Visibility = ViewStates.Visible;
            }
            else
            {
                _autoAppliedSupplementsRecyclerView.Visibility = ViewStates.Gone;
                _autoAppliedSupplementsTitle.Visibility = ViewStates.Gone;
            }

            // Activation
            _activateNowButton = _layout.FindViewById<RadioButton>(Resource.Id.activationNowButton);
            _activateTitleTextView = _layout.FindViewById<TextView>(Resource.Id.activationTitleLabel);
            _activateLaterButton = _layout.FindViewById<RadioButton>(Resource.Id.activationLaterButton);
            _lateActivationToggle = _layout.FindViewById<LinearLayout>(Resource.Id.lateActivationToggle);

            // The toggle is shown only for Standard and Scheduled activation; any other type hides
            // it. For Scheduled, the later button gets OnScheduleClick before InactiveButtonClick.
            // Handlers run in subscription order, so a tap opens the date picker and then sets
            // ActivateNow to false.
            if (_model.ActivationType == ActivationType.Standard || _model.ActivationType == ActivationType.Scheduled)
            {
                _activateTitleTextView.Text = Strings.BuyticketcardActivationLabel;
                _activateNowButton.Click += ActiveButtonClick;
                _activateNowButton.Checked = _model.ActivateNow;
                _activateNowButton.Text = Strings.SharedActivatenowSwitch;
                _activateNowButton.ContentDescription = Strings.BuyticketcardActivationLabel + ": " + Strings.SharedActivatenowSwitch;

                if (_model.ActivationType == ActivationType.Scheduled)
                {
                    _activateLaterButton.Click += OnScheduleClick;

                    // Sets the initial label from StartOfValidity. A null value or today's
                    // midnight switches the selection back to "now".
                    UpdateTimeLabelForActivationSwitch();
                }

                _activateLaterButton.Click += InactiveButtonClick;
                _activateLaterButton.Checked = !_model.ActivateNow;
                _activateLaterButton.Text = Strings.SharedActivatelaterSwitch;
                _activateLaterButton.ContentDescription = Strings.BuyticketcardActivationLabel + ": " + Strings.SharedActivatelaterSwitch;
            }
            else
            {
                _lateActivationToggle.Visibility = ViewStates.Gone;
            }

            // Choose payment method
            _layout.FindViewById<TextView>(Resource.Id.paymentMethodLabel).Text = Strings.BuyticketcardPaymentmethodLabel;
            _paymentMethodButton = _layout.FindViewById<CategoryButton>(Resource.Id.paymentMethodSelectorButton);
            _paymentMethodButton.Text = Strings.SharedChoosepaymethodButton;
            _paymentMethodButton.ContentDescription = Strings.BuyticketcardPaymentmethodLabel + ": " + Strings.SharedChoosepaymethodButton;
            _paymentMethodButton.IconHidden = true;
            _paymentMethodButton.Click += OnPaymentMethodButtonClick;

            // Drops old handlers before adding new ones, so creating the view again does not
            // double them.
            RegisterModelEvents();

            // Awaits the model's price trigger, then refreshes the validity text. UpdateUI posts
            // its own block, so this validity update can run before that block.
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await UpdateCountsAndPrices();
                UpdateValidityText();
            });

            return _layout;
        }

        /// <summary>
        /// Checks run in order. Yes shows the general can't-save message, and TripPlanner shows the
        /// trip-specific one. Otherwise a valid buy state opens the favorite editor with
        /// _saveFavoriteTicketModel, and an invalid one shows a prompt to finish the ticket first.
        /// </summary>
        private void OnSaveTicketButtonClick(object sender, EventArgs e)
        {
            if (_disableTicketSave == DisableTicketSave.Yes)
            {
                NavigationManager.ShowMessageModal(Strings.favoriteTicketCouldNotBeSavedModalTitle, Strings.favoriteTicketCouldNotBeSavedModalMessage);
            }
            else if (_disableTicketSave == DisableTicketSave.TripPlanner)
            {
                NavigationManager.ShowMessageModal(Strings.favoriteTicketCouldNotBeSavedModalTitle, Strings.favoriteTicketCalltripCouldNotBeSavedModalText);
            }
            else if (_model.IsBuyStateValid)
            {
                var fragment = new EditFavoriteTicketCardFragment(_saveFavoriteTicketModel);
                NavigationManager.Show(fragment);
            }
            else
            {
                NavigationManager.ShowMessageModal(Strings.BuyTicketCardSaveTicketModalHeader, Strings.BuyTicketCardSaveTicketModalDescription);
            }
        }

        /// <summary>
        /// Removing a handler that is not attached does nothing. Unsubscribing first therefore
        /// leaves exactly one subscription per handler, however often this runs.
        /// </summary>
        private void RegisterModelEvents()
        {
            _model.BuyStateValidChangedEventHandler -= OnBuyStateValidChanged;
            _model.FavoriteTicketValueChangedEventHandler -= OnFavoriteTicketValueChanged;
            _model.PriceChangingFactorChangedEventHandler -= OnCountsAndPricesChanged;
            _model.RequestProductErrorEventHandler -= OnRequestProductError;

            _model.BuyStateValidChangedEventHandler += OnBuyStateValidChanged;
            _model.FavoriteTicketValueChangedEventHandler += OnFavoriteTicketValueChanged;
            _model.PriceChangingFactorChangedEventHandler += OnCountsAndPricesChanged;
            _model.RequestProductErrorEventHandler += OnRequestProductError;
        }

        /// <summary>
        /// Refreshes the pay button's enabled, loading and price state after a failed payment. It
        /// fires only while the card is shown.
        /// </summary>
        private void OnPaymentFailed(object sender, EventArgs e)
        {
            UpdateBuyButton();
        }

        /// <summary>
        /// Event handlers must return void, so this awaits the task-returning refresh inside an
        /// async void method.
        /// </summary>
        private async void OnFavoriteTicketValueChanged(object sender, EventArgs e)
        {
            await UpdateSaveFavoriteButton();
        }

        /// <summary>
        /// When saving is allowed, the helper returns an existing favorite that matches the model
        /// and traffic types, or a new one. Id 0 shows the save label with the outline icon; any
        /// other Id shows the remove label with the filled icon. These view changes are posted to
        /// the main thread because the awaited call may resume on another thread. When saving is
        /// disabled, only the label is set, directly, and _saveFavoriteTicketModel stays as it was.
        /// </summary>
        private async Task UpdateSaveFavoriteButton()
        {
            if (_disableTicketSave == DisableTicketSave.No)
            {
                _saveFavoriteTicketModel = await FavoriteTicketHelper.Instance.CheckForExistingElseReturnNewSavedTicketAsync(_model, _trafficTypeIds);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (_saveFavoriteTicketModel.Id == 0)
                    {
                        _saveTicketButton.Text = Strings.BuyticketcardSaveticketButton;
                        _saveTicketButton.IconResource = Resource.Drawable.ic_favourite_24;
                        _saveTicketButton.ContentDescription = Strings.accessibilitySaveFavoriteTicket;
                    }
                    else
                    {
                        _saveTicketButton.Text = Strings.BuyticketcardRemovesavedticketButton;
                        _saveTicketButton.IconResource = Resource.Drawable.ic_favourite_fill_24;
                        _saveTicketButton.ContentDescription = Strings.accessibilityEditFavoriteTicket;
                    }
                });
            }
            else
            {
                _saveTicketButton.Text = Strings.BuyticketcardSaveticketButton;
            }
        }

        /// <summary>
        /// Every product request error shows the same generic error modal.
        /// </summary>
        private void OnRequestProductError(object sender, EventArgs e) => NavigationManager.ShowErrorModal(Strings.errorUnknown);

        private void OnScheduleClick(object sender, EventArgs e)
        {
            // Uses the time-adjusted UTC now, so the dates offered follow the same clock that
            // UpdateTimeLabelForActivationSwitch compares against.
            var now = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;

            #region configure datePickerDialogFragment
            // Passes StartOfValidity, now and LatestActivation, with now replacing each null. When
            // both values are null, all three arguments are the same instant.
            var datePickerDialogFragment = new DatePickerDialogFragment(_model.StartOfValidity ?? now, now, _model.LatestActivation ?? now);

            #endregion

            datePickerDialogFragment.ConfirmSelectionEventHandler += OnTimePickerClosed;

            datePickerDialogFragment.Show(FragmentManager, "DatePickerDialogFragment");
        }

        /// <summary>
        /// Stores the picked time, then refreshes the label. Picking today's midnight makes the
        /// refresh treat the choice as "activate now".
        /// </summary>
        private void OnTimePickerClosed(object sender, DateTime newValidityTime)
        {

            _model.StartOfValidity = newValidityTime;

            UpdateTimeLabelForActivationSwitch();
        }

        /// <summary>
        /// A null StartOfValidity, or one equal to today's local midnight as a UTC date, counts as
        /// "now". That case resets the later label, sets ActivateNow to true and syncs both radio
        /// buttons. Any other value is shown as a short month-and-date label on the later button.
        /// ActiveButtonClick writes exactly this midnight value, so the two paths agree.
        /// </summary>
        private void UpdateTimeLabelForActivationSwitch()
        {
            var switchSelectedTime = _model.StartOfValidity;

            if (switchSelectedTime == TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.LocalMidnightAsUtcDate() ||
                switchSelectedTime == null)
            {
                _activateLaterButton.Text = Strings.SharedActivatelaterSwitch;
                _model.ActivateNow = true;
                _activateNowButton.Checked = _model.ActivateNow;
                _activateLaterButton.Checked = !_model.ActivateNow;
                _activateTitleTextView.Gravity = GravityFlags.Left;
            }
            else
            {
                _activateLaterButton.Text = _model.StartOfValidity.Value.ToLocalShortMonthDateFormat();
            }
        }

        /// <summary>
        /// Only clears the flag. StartOfValidity keeps whatever the date picker last set.
        /// </summary>
        private void InactiveButtonClick(object sender, EventArgs e)
        {
            _model.ActivateNow = false;
        }

        /// <summary>
        /// For Scheduled activation, moves StartOfValidity back to today's local midnight as UTC,
        /// the value UpdateTimeLabelForActivationSwitch reads as "now", so a later date no longer
        /// applies.
        /// </summary>
        private void ActiveButtonClick(object sender, EventArgs e)
        {
            if (_model.ActivationType == ActivationType.Scheduled)
            {
                _model.StartOfValidity = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.LocalMidnightAsUtcDate();
            }

            _model.ActivateNow = true;
            _activateLaterButton.Text = Strings.SharedActivatelaterSwitch;
        }

        /// <summary>
        /// Copies each model traveller category and its current count into a dialog item. These
        /// items are combined with the total limit and the per-category maximum. ValueChanged and
        /// Cancel both go to TravellerModalUpdated, which applies whichever selection the event
        /// carries.
        /// </summary>
        private void TravellerButtonClick(object sender, EventArgs e)
        {
            #region convert model
            var travellerItemModelList = new List<TravellerItemModel>();
            foreach (var originalModel in _model.TravellerCategories)
            {
                var item = new TravellerItemModel(originalModel.TravellerCategory, originalModel.NumberOfTravellers);
                travellerItemModelList.Add(item);
            }
            var travellerSelectionModel = new TravellerSelectionModel(travellerItemModelList, _model.TravellerLimit, _model.MaxNumberOfTravellersPerCategory);
            #endregion

            var postSelectDialog = new TravellerCategoryActionDialog(Strings.ChoosetravellersmodalNumbertravellersHeader, travellerSelectionModel);

            _oldSelectionModel = new TravellerSelectionModel(travellerItemModelList, _model.TravellerLimit, _model.MaxNumberOfTravellersPerCategory);

            postSelectDialog.ValueChanged += TravellerModalUpdated;
            postSelectDialog.CancelClickEventHandler += TravellerModalUpdated;
            postSelectDialog.Show(FragmentManager, "TPaymentMethodActionModal");
        }

        /// <summary>
        /// Writes the selection into the model. With at least one traveller, the pay button shows
        /// loading until a model event calls UpdateBuyButton. With zero, the button is refreshed at
        /// once, which sets its price to 0. Any exception shows the generic error.
        /// </summary>
        private void TravellerModalUpdated(object sender, TravellerSelectionModel selectionModel)
        {
            try
            {
                _model.SetTravellers(selectionModel.TravellerItems, true);

                // block the pay button while traveller price is fetched
                if (_model.TotalTravellerCount != 0) _payButton.Loading = true;
                else UpdateBuyButton();
            }
            catch (Exception)
            {
                NavigationManager.ShowErrorModal(Strings.errorUnknown);
            }
        }

        /// <summary>
        /// Builds the summary text and the traveller total. When the total is exactly 1, the icon
        /// of the first category with a count above zero is shown; for example, one adult shows the
        /// adult icon. Any other total, such as 2, hides the icon.
        /// </summary>
        private void UpdateTravellerCategoryButton()
        {

            var summary = TextGeneratorHelper.GetTravellerCategorySummary(out var totalTravellers, _model.TravellerCategories);

            _travellerCategoryButton.Text = summary;
            _travellerCategoryButton.ContentDescription = Strings.BuyticketcardChoosetravellersLabel + " : " + summary;

            // Special case when only one traveller is selected
            if (totalTravellers == 1)
            {
                foreach (var item in _model.TravellerCategories)
                {
                    if (item.NumberOfTravellers > 0)
                    {
                        _travellerCategoryButton.IconResource = item.TravellerCategory.IconId.ToTravellerIconResource();
                        break;
                    }
                }

                _travellerCategoryButton.IconHidden = false;
            }
            else
            {
                _travellerCategoryButton.IconHidden = true;
            }
        }

        /// <summary>
        /// Turns each available payment method into a dialog item; the dialog's OnDone reports the
        /// pick to PaymentMethodCallback.
        /// </summary>
        private void OnPaymentMethodButtonClick(object sender, EventArgs e)
        {
            var paymentMethodSelections = new List<PaymentMethodItemModel>();

            foreach (var paymethod in _model.AvailablePaymentMethods)
            {
                paymentMethodSelections.Add(PaymentMethodItemModel.PaymethodToModel(paymethod));
            }

            var paymentMethodActionDialog = new PaymentMethodActionDialog(Strings.ChoosepaymentmethodChoosepaymentmethodHeader, paymentMethodSelections.ToArray(), true);
            paymentMethodActionDialog.OnDone += PaymentMethodCallback;

            paymentMethodActionDialog.Show(FragmentManager, "PaymentMethodActionModal");
        }

        /// <summary>
        /// Saves the pick under the preference key that the new-ticket constructor reads, so it
        /// becomes the default next time, then applies it to the model.
        /// </summary>
        private void PaymentMethodCallback(object sender, CustomEventArgs.PaymentMethodEventArgs e)
        {
            CustomApplication.SetIntPreference("preferredPayment", (int)e.SelectedPaymethod);
            _model.SetPaymentMethod(e.SelectedPaymethod, true);
        }

        /// <summary>
        /// Disabling first blocks a second tap while a purchase is starting. An invalid state
        /// returns early and leaves the button for UpdateBuyButton to re-enable. Each attempt gets
        /// a fresh GUID reference. Nets, Swish and TravelFund each show a confirmation whose cancel
        /// re-enables the button. Any other method shows no modal.
        /// </summary>
        private async void OnPayButtonClick(object sender, EventArgs args)
        {
            _payButton.Enabled = false;

            if (!_model.IsBuyStateValid) return;
            _model.Reference = Guid.NewGuid().ToString();

            var ticketActivationTitle = BellaTicketHelper.Instance.GetTicketActivationTitle(_model);
            var ticketActivationMessage = BellaTicketHelper.Instance.GetTicketActivationMessage(_model);

            switch (_model.SelectedPaymentMethod)
            {
                case Paymethod.Nets:
                    NavigationManager.ShowConfirmModal(ticketActivationTitle, ticketActivationMessage, OnNetsBuyOK, (s, e) => _payButton.Enabled = true);
                    break;
                case Paymethod.Swish:
                    NavigationManager.ShowConfirmModal(ticketActivationTitle, ticketActivationMessage, OnSwishBuyOK, (s, e) => _payButton.Enabled = true);
                    break;
                case Paymethod.TravelFund:
                    NavigationManager.ShowConfirmModal(ticketActivationTitle, ticketActivationMessage, OnTravelFundBuyOK, (s, e) => _payButton.Enabled = true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts the travel fund purchase with the current model and does not wait for it.
        /// </summary>
        private async void OnTravelFundBuyOK(object sender, EventArgs e)
        {
            AndroidPaymentHelper.Instance.BuyTicketWithTravelFund(_model).FireAndForgetSafeAsync(typeof(BuyTicketCardFragment));
        }

        /// <summary>
        /// Starts the Nets purchase with the current model and does not wait for it.
        /// </summary>
        private async void OnNetsBuyOK(object sender, EventArgs e)
        {
            AndroidPaymentHelper.Instance.BuyTicketWithNets(_model).FireAndForgetSafeAsync(typeof(BuyTicketCardFragment));
        }

        /// <summary>
        /// Starts the Swish purchase with the current model and does not wait for it.
        /// </summary>
        private async void OnSwishBuyOK(object sender, EventArgs e)
        {
            AndroidPaymentHelper.Instance.BuyTicketWithSwish(_model).FireAndForgetSafeAsync(typeof(BuyTicketCardFragment));
        }

        /// <summary>
        /// Subscribes to payment failures only while the card is visible, then refreshes the pay
        /// and save buttons to match the model's current state.
        /// </summary>
        public override void OnCardShow()
        {
            base.OnCardShow();
            AndroidPaymentHelper.Instance.PaymentFailedEventHandler += OnPaymentFailed;

            UpdateBuyButton();
            UpdateSaveFavoriteButton().FireAndForgetSafeAsync(typeof(BuyTicketCardFragment));

            SetScreenAnalytics(AnalyticsConstants.Screen.ChoosePaymentMethod, Class.SimpleName);
        }

        public override void OnCardClose()
        {
            // Unsubscribed on both close and hide, so showing the card again does not attach a
            // second handler. A repeated removal does nothing.
            AndroidPaymentHelper.Instance.PaymentFailedEventHandler -= OnPaymentFailed;
            base.OnCardClose();
        }

        public override void OnCardHide()
        {
            // Matches the subscription in OnCardShow, so a hidden card does not react to payment
            // failures.
            AndroidPaymentHelper.Instance.PaymentFailedEventHandler -= OnPaymentFailed;
            base.OnCardHide();
        }

        /// <summary>
        /// Any change to a price factor refreshes the whole card.
        /// </summary>
        private void OnCountsAndPricesChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Label, accessibility text and icon come from the item model of the selected method;
        /// Paymethod.None hides the icon.
        /// </summary>
        private void UpdatePaymentMethodButton()
        {
            var paymethod = PaymentMethodItemModel.PaymethodToModel(_model.SelectedPaymentMethod);
            _paymentMethodButton.Text = paymethod.Label;
            _paymentMethodButton.ContentDescription = Strings.BuyticketcardPaymentmethodLabel + ": " + paymethod.Label;
            _paymentMethodButton.IconResource = paymethod.IconImageResource;

            if (_model.SelectedPaymentMethod == Paymethod.None)
            {
                _paymentMethodButton.IconHidden = true;
            }
            else
            {
                _paymentMethodButton.IconHidden = false;
            }
        }

        /// <summary>
        /// Awaits the model's price trigger, so the UI refresh that follows reads the updated
        /// totals.
        /// </summary>
        private async Task UpdateCountsAndPrices()
        {
            await _model.TriggerPriceChangingEvent();

            UpdateUI();
        }

        /// <summary>
        /// Posts all four refreshes to the main thread together, so this can be called from model
        /// events raised on any thread.
        /// </summary>
        private void UpdateUI()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                UpdatePaymentMethodButton();
                UpdateTravellerCategoryButton();
                UpdateValidityText();
                UpdateBuyButton();
            });
        }

        /// <summary>
        /// Shows the model's description only when the buy state is valid; otherwise it shows the
        /// default description.
        /// </summary>
        private void UpdateValidityText()
        {
            if (_model.IsBuyStateValid)
            {
                _validityTextView.Text = _model.Description;
            }
            else
            {
                _validityTextView.Text = Strings.BuyTicketCardTicketDescriptionDefault;
            }
        }

        /// <summary>
        /// Posted to the main thread because the change event may be raised off the UI thread.
        /// </summary>
        private void OnBuyStateValidChanged(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                UpdateBuyButton();
            });
        }

        /// <summary>
        /// The price is shown only when the summary counts at least one traveller; otherwise it is
        /// 0. A valid state enables the button and clears loading. An invalid state disables the
        /// button and sets loading only when there are travellers and a payment method other than
        /// the enum's zero value. For example, 2 travellers with Swish while the price is pending
        /// gives a disabled button with a spinner; 0 travellers leaves Loading unchanged.
        /// </summary>
        private void UpdateBuyButton()
        {
            TextGeneratorHelper.GetTravellerCategorySummary(out var totalTravellers, _model.TravellerCategories);
            _payButton.ContentDescription = _model.CheckoutDescription;

            if (totalTravellers > 0)
            {
                _payButton.Price = _model.TotalPrice;
            }
            else
            {
                _payButton.Price = 0;
            }

            if (_model.IsBuyStateValid)
            {
                _payButton.Enabled = true;
                _payButton.Loading = false;
            }
            else
            {
                if (_model.TotalTravellerCount > 0 && _model.SelectedPaymentMethod != 0) _payButton.Loading = true;
                _payButton.Enabled = false;
            }
        }
    }
}
