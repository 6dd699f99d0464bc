/*
 * Drives a full-screen card for buying a ticket subscription for one product, whose id arrives
 * through the fragment arguments. OnCreateView binds the views and starts LoadSubscriptionProduct
 * in the background; that fetches the product and the user's email into a shared
 * BuySubscriptionModel, then on the main thread fills the header, zones and one radio row per
 * traveller category. Picking a category triggers FetchPriceAndUpdateUI, which stores offers and
 * price in the model. Email edits and the terms checkbox also write into the model, and each
 * change sets the buy button from the model's IsValid. The buy button first checks for an existing
 * ticket of the same category, then StartPurchase builds a payment request and opens the payment
 * card.
 */
using Android.Text;
using Android.Views;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Views.Static;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using FireAndForget = PELVARA.App.Portable.Utilities.FireAndForget;

namespace PELVARA.App.Droid.Cards
{
    public class NewTicketSubscriptionCardFragment : BaseCardFragment
    {
        static readonly Microsoft.Extensions.Logging.ILogger Logger = AppLoggerProvider.GetLogger(typeof(NewTicketSubscriptionCardFragment).FullName!);

        /// <summary>
        /// Bundle key under which the factory stores the product id and OnCreateView reads it back.
        /// </summary>
        private const string PRODUCT_ID_KEY = "PRODUCT_ID_KEY";

        /// <summary>
        /// Builds the fragment with the product id packed into its Arguments bundle, so the id
        /// travels in the fragment's arguments rather than as a constructor parameter.
        /// </summary>
        public static NewTicketSubscriptionCardFragment CreateNewTicketSubscriptionCardFragment(int productId)
        {
            var args = new Android.OS.Bundle();
            args.PutInt(PRODUCT_ID_KEY, productId);
            return new NewTicketSubscriptionCardFragment() { Arguments = args};
        }

        /// <summary>
        /// Holds the form state: category, zones, selected traveller, email, terms flag and fetched
        /// price. The buy button's Enabled is set from its IsValid.
        /// </summary>
        readonly BuySubscriptionModel _model = new BuySubscriptionModel();

        LinearLayout? _contentWrapper;
        ProgressBar? _loader;
        TextView? _topText;
        TextView? _validityText;
        TextView? _priceLabel;
        IconHeader? _iconHeader;
        EditText? _emailField;
        CheckBox? _conditionsCheckbox;
        CheckoutButton? _buyButton;
        RadioGroup? _travellerCategoryRadioGroup;
        ProgressBar? _progressBar;

        /// <summary>
        /// The card is fixed in place and opens maximized.
        /// </summary>
        public NewTicketSubscriptionCardFragment()
        {
            Title = Strings.CreateTicketSubscriptionCardHeader;
            IsMovable = false;
            IsMaximized = true;
        }

        /// <summary>
        /// Inflates the layout, sets fixed texts from Strings, and keeps the view references later
        /// methods update. It wires the click and change handlers, then starts loading the product
        /// without awaiting it, so the view is returned at once.
        /// </summary>
        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Android.OS.Bundle? savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.NewTicketSubscriptionCardFragment, container, false)!;

            _topText = view.FindViewById<TextView>(Resource.Id.topText);
            var validityTitle = view.FindViewById<TextView>(Resource.Id.validityTitle);
            validityTitle.Text = Strings.TicketSubscriptionValidityTitle;
            var travellerTitle = view.FindViewById<TextView>(Resource.Id.travellerTitle);
            travellerTitle.Text = Strings.CreateTicketSubscriptionTravellerTitle;
            var contactInfoTitle = view.FindViewById<TextView>(Resource.Id.contactInfoTitle);
            contactInfoTitle.Text = Strings.CreateTicketSubscriptionContactInfoTitle;
            var contactInfoText = view.FindViewById<TextView>(Resource.Id.contactInfoText);
            contactInfoText.Text = Strings.CreateTicketSubscriptionContactInfoText;
            var emailTitle = view.FindViewById<TextView>(Resource.Id.emailTitle);
            emailTitle.Text = Strings.CreateTicketSubscriptionEmailTitle;
            var conditionsSwitchTitle = view.FindViewById<TextView>(Resource.Id.conditionsSwitchTitle)!;
            conditionsSwitchTitle.Text = Strings.CreateTicketSubscriptionConditionsTitle;
            var conditionsWebView = view.FindViewById<Framework.Views.Buttons.StandardButton>(Resource.Id.conditionsWebView);
            conditionsWebView.Text = Strings.CreateTicketSubscriptionTermsButtonText;
            conditionsWebView.Click += OnConditionsClicked;
            var priceLabel = view.FindViewById<TextView>(Resource.Id.priceLabel);
            priceLabel!.Text = Strings.CreateTicketSubscriptionPriceTitle;

            _contentWrapper = view.FindViewById<LinearLayout>(Resource.Id.contentWrapper);
            _loader = view.FindViewById<ProgressBar>(Resource.Id.loader);
            _travellerCategoryRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.travellerCategoryRadioGroup);
            _iconHeader = view.FindViewById<IconHeader>(Resource.Id.subscriptionHeader);
            _validityText = view.FindViewById<TextView>(Resource.Id.validityText);
            _emailField = view.FindViewById<EditText>(Resource.Id.emailField);
            _emailField!.Hint = Strings.CreateTicketSubscriptionEmailHint;
            _conditionsCheckbox = view.FindViewById<CheckBox>(Resource.Id.conditionsSwitch);
            _conditionsCheckbox.Text = Strings.CreateTicketSubscriptionConditionSwitchText;
            _conditionsCheckbox!.CheckedChange += OnConditionsCheckedChanged;
            _priceLabel = view.FindViewById<TextView>(Resource.Id.priceLabel);
            // The price shows "-" until a traveller category is chosen and a price arrives.
            _priceLabel.Text = "-";

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            _buyButton = view.FindViewById<CheckoutButton>(Resource.Id.buyButton);
            _buyButton.Text = Strings.CreateTicketSubscriptionBuyButtonText;
            _buyButton!.Click += OnBuyButtonClicked;

            // Without arguments the id falls back to 0, which is still passed to the product
            // lookup.
            int productId = Arguments?.GetInt(PRODUCT_ID_KEY) ?? 0;

            // The load runs fire-and-forget and reports its own failures in its catch blocks, so
            // OnCreateView does not wait on the network.
            FireAndForget.FireAndForgetSafeAsync(LoadSubscriptionProduct(productId), typeof(NewTicketSubscriptionCardFragment));

            return view;
        }

        /// <summary>
        /// Swaps between the whole form and the full-card spinner, so only one of them is visible
        /// at a time.
        /// </summary>
        void SetProductLoaderVisibility(bool isLoading)
        {
            if (isLoading)
            {
                _contentWrapper!.Visibility = ViewStates.Gone;
                _loader!.Visibility = ViewStates.Visible;
            }
            else
            {
                _contentWrapper!.Visibility = ViewStates.Visible;
                _loader!.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Shows the spinner, fetches the predefined product, takes its first buyable category and
        /// converts its zones, and prefills the email. It then hands category and zones to the
        /// model and builds the UI on the main thread. A missing product leaves category and zones
        /// null, and those nulls are passed on to the model.
        /// </summary>
        async Task LoadSubscriptionProduct(int productId)
        {
            try
            {
                SetProductLoaderVisibility(true);
                var predefinedProduct = await PredefinedProductsHelper.Instance.GetSubscriptionProductAsync(productId);

                var category = predefinedProduct?.BuyableProductCategories.FirstOrDefault();
                List<ZonePresentation>? zones = predefinedProduct?.Zones?.Select(z => (ZonePresentation)z).ToList();

                // Prefill email with the user's email
                if (_model.EmailAdress == null)
                {
                    var user = await BellaUserHelper.Instance.GetUserAsync(useCachedVersion: false);
                    // A blank or whitespace-only email is stored as null, so the field starts
                    // empty rather than filled with spaces.
                    _model.EmailAdress = !string.IsNullOrWhiteSpace(user.Email) ? user.Email : null;
                }

                _model.SetSubscriptionData(category, zones);
                // The view updates are marshalled to the main thread. The finally hides the
                // spinner even if building the form throws, and such UI errors are only reported,
                // without a modal.
                FireAndForget.FireAndForgetSafeAsync(MainThread.InvokeOnMainThreadAsync((Action)(() =>
                {
                    try
                    {
                        InitProductInfo();
                        UpdateBuyButtonFromModel();
                    }
                    catch (Exception e)
                    {
                        DiagnosticManager.Instance.SendException(typeof(NewTicketSubscriptionCardFragment), "UI error", e, false, nameof(LoadSubscriptionProduct));
                    }
                    finally
                    {
                        SetProductLoaderVisibility(false);
                    }
                })),typeof(NewTicketSubscriptionCardFragment));
            }
            catch (Exception e)
            {
                // Errors from the product or user fetch land here. The spinner is hidden; if the
                // shared handler does not take the exception, it is reported and a generic
                // try-again modal is shown.
                SetProductLoaderVisibility(false);
                if (!CommonExceptionHandler.HandleCommonExceptionMsg(NavigationHelper.NavigationManager, e))
                {
                    DiagnosticManager.Instance.SendException(typeof(NewTicketSubscriptionCardFragment), $"Kunde inte ladda artikeln {productId}", e, false, nameof(LoadSubscriptionProduct));
                    NavigationManager.ShowErrorModal(Strings.SharedTryAgainError);
                }
            }
        }

        /// <summary>
        /// Fills the product header, icon, email, info text and zones from the model, sets the buy
        /// button and price area, then adds one row per traveller category. It expects
        /// ProductCategory to be set, because that value is dereferenced without a check.
        /// </summary>
        void InitProductInfo()
        {
            var subscriptionHeader = _iconHeader!.FindViewById<TextView>(Resource.Id.header);
            subscriptionHeader!.Text = _model.ProductCategory!.Name;
            var imageView = _iconHeader.FindViewById<ImageView>(Resource.Id.image);
            imageView!.SetImageResource(_model.ProductCategory.IconId.ToTicketIconResource());

            _emailField!.Text = _model.EmailAdress;
            // The listener is attached only after the prefill above, so setting Text here does not
            // write back into the model through OnEmailFieldTextChanged.
            _emailField.AfterTextChanged += OnEmailFieldTextChanged;

            _topText!.Text = Strings.CreateTicketSubscriptionInfoText;

            // Zone names are joined with ", ", so zones named A and B give "A, B".
            _validityText!.Text = string.Join(", ", _model.ZonePresentations?.Select(z => z.ZoneName)!);

            // Btn will be enabled/disabled based to model
            UpdateBuyButtonFromModel();

            // Hides the price spinner and shows the price label, which still reads "-" at this
            // point.
            SetPriceLoaderVisibility(false);

            // Traveller categories
            var inflater = LayoutInflater.From(Context);
            foreach (var c in _model.TravellerCategories)
            {
                var travellerId = c.TravellerCategory.Id;
                // Rows are inflated without a parent and added to the radio group at the end of
                // each pass.
                var item = (LinearLayout)inflater.Inflate(Resource.Layout.TicketSubscriptionTravellerRowItem, null)!;
                var radioBtn = item.FindViewById<RadioButton>(Resource.Id.travellerCategoryRadioBtn)!;
                var textView = item.FindViewById<TextView>(Resource.Id.categoryName);
                var descriptionView = item.FindViewById<TextView>(Resource.Id.categoryDescription);
                textView!.Text = c.TravellerCategory.Name;
                descriptionView!.Text = c.TravellerCategory.Description;

                // The radio button takes the category id as its view id, so Check(travellerId) on
                // the group and SelectedTravellerCategory refer to the same value. Because the
                // button sits inside a row layout rather than directly in the RadioGroup, the
                // click handler selects it explicitly through Check.
                radioBtn.Id = travellerId;
                // The visible label comes from the row's own text views. The content description
                // gives screen readers both parts in the form "Name. Description".
                radioBtn.Text = null;
                radioBtn.ContentDescription = c.TravellerCategory.Name + ". " + c.TravellerCategory.Description;
                // Each click records the category, marks it checked and starts a new price fetch,
                // so repeated clicks on the same row start repeated fetches.
                radioBtn.Click += (s, e) =>
                    {
                        _model.SelectedTravellerCategory = travellerId;
                        _travellerCategoryRadioGroup.Check(travellerId);
                        FireAndForget.FireAndForgetSafeAsync(FetchPriceAndUpdateUI(), typeof(NewTicketSubscriptionCardFragment));
                    };
                _travellerCategoryRadioGroup?.AddView(item);
            }
        }

        /// <summary>
        /// Posts the button update to the main thread for callers such as the price fetch and the
        /// change handlers.
        /// </summary>
        void UpdateBuyButtonFromModelOnMainThread()
        {
            MainThread.BeginInvokeOnMainThread(UpdateBuyButtonFromModel);
        }

        /// <summary>
        /// Enabled follows the model's IsValid only; no other code in this class sets it.
        /// </summary>
        void UpdateBuyButtonFromModel()
        {
            var enableBuyButton = _model.IsValid;
            _buyButton!.Enabled = enableBuyButton;
        }

        /// <summary>
        /// Posted to the main thread; shows either the price spinner or the price label, never
        /// both.
        /// </summary>
        void SetPriceLoaderVisibility(bool isPriceLoading)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _progressBar!.Visibility = isPriceLoading ? ViewStates.Visible : ViewStates.Gone;
                _priceLabel!.Visibility = !isPriceLoading ? ViewStates.Visible : ViewStates.Gone;
            }
            );
        }

        /// <summary>
        /// Records which category was requested, finds its entry in the model, and asks the
        /// subscription service for offers for that traveller, product category and zone ids. On
        /// success it copies offers, total and validity into the model, then refreshes the label
        /// and the button. If no traveller entry matches, First throws and the failure path below
        /// runs.
        /// </summary>
        async Task FetchPriceAndUpdateUI()
        {
            try
            {
                // Fetch price
                SetPriceLoaderVisibility(true);
                var requestedCategory = _model.SelectedTravellerCategory;
                var currentTraveller = _model.TravellerCategories.Where(x => x.TravellerCategory.Id == _model.SelectedTravellerCategory).First();
                var priceList = await SubscriptionService.Instance.GetProductOffersSubscriptionNetsAsync(currentTraveller, _model.ProductCategory, _model.ZonePresentations!.Select(x => x.ZoneId));
                // A reply for a category that is no longer selected is dropped.
                if (requestedCategory != _model.SelectedTravellerCategory)
                {
                    return;
                }
                // Stored only after the stale-reply check, so the model holds the price for the
                // category that is currently selected.
                _model.Offers = priceList.ProductOffers.ToList();
                _model.TotalAmount100 = priceList.TotalAmount100;
                _model.ValidityInSeconds = priceList.ValidityPeriodInSeconds;
                UpdatePriceLabelFromModelOnMainThread();
                UpdateBuyButtonFromModelOnMainThread();
            }
            catch (Exception e)
            {
                DiagnosticManager.Instance.SendException(typeof(NewTicketSubscriptionCardFragment), "Could not fetch price", e, false, nameof(FetchPriceAndUpdateUI));
                // The value -1 makes UpdatePriceLabelFromModelOnMainThread show "-" instead of an
                // old price.
                _model.TotalAmount100 = -1;
                UpdatePriceLabelFromModelOnMainThread();
                // Confirming the modal retries the whole fetch for whichever category is selected
                // at that time.
                NavigationManager.ShowConfirmModal(Strings.CreateTicketSubscriptionFailToGetpriceModalTitle, Strings.CreateTicketSubscriptionFailToGetpriceModalText, (s, e) =>
                {
                    FireAndForget.FireAndForgetSafeAsync(FetchPriceAndUpdateUI(), typeof(NewTicketSubscriptionCardFragment));
                }, null);
            }
            finally
            {
                // Runs on success, on failure and on the early return alike.
                SetPriceLoaderVisibility(false);
            }
        }

        void UpdatePriceLabelFromModelOnMainThread()
        {
            // Only a positive amount is formatted; both 0 and the -1 failure marker show "-".
            MainThread.BeginInvokeOnMainThread(() => _priceLabel!.Text = _model.TotalAmount100 > 0 ? _model.GetPriceString() : "-");
        }

        /// <summary>
        /// The terms state goes into the model, and the button then re-evaluates IsValid.
        /// </summary>
        void OnConditionsCheckedChanged(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            _model.TermsAccepted = e.IsChecked;
            UpdateBuyButtonFromModelOnMainThread();
        }

        void OnConditionsClicked(object? sender, EventArgs e)
        {
            NavigationManager.Show(new TermsWebCardFragment(Strings.CreateTicketSubscriptionTermsLink), forceMaximized: true, sender);
        }

        void OnEmailFieldTextChanged(object? sender, AfterTextChangedEventArgs e)
        {
            // Every edit copies the full text into the model, so validity follows the email as it
            // is typed.
            _model.EmailAdress = _emailField!.Text;
            UpdateBuyButtonFromModelOnMainThread();
        }

        /// <summary>
        /// Checks whether the user already holds an active ticket of this product category before
        /// buying. If that check throws, the error is reported and alreadyHaveTicket stays false,
        /// so the purchase starts without the warning. With an existing ticket, the purchase starts
        /// only after the user confirms the modal.
        /// </summary>
        async void OnBuyButtonClicked(object? sender, EventArgs e)
        {
            var alreadyHaveTicket = false;
            try
            {
                alreadyHaveTicket = await BellaTicketHelper.Instance.HasActiveTicketOfType(_model.ProductCategory!.Id);
            }
            catch (Exception ex)
            {
                DiagnosticManager.Instance.SendException(typeof(NewTicketSubscriptionCardFragment), "Could not confirm already has ticket", ex, false, nameof(OnBuyButtonClicked));
            }

            if (alreadyHaveTicket)
            {
                NavigationManager.ShowConfirmModal(Strings.CreateTicketSubscriptionAlreadyHaveTicketModalTitle, Strings.CreateTicketSubscriptionAlreadyHaveTicketModalText, (_, _) =>
                {
                    FireAndForget.FireAndForgetSafeAsync(StartPurchase(), typeof(NewTicketSubscriptionCardFragment));
                }, null);
            }
            else
            {
                FireAndForget.FireAndForgetSafeAsync(StartPurchase(), typeof(NewTicketSubscriptionCardFragment));
            }
        }

        /// <summary>
        /// Shows a loader, fetches the user uncached, and gets or saves a bearer for the user id.
        /// It builds the payment request from the model with that bearer's token, then opens the
        /// payment card without maximizing it. The finally hides the loader on every path,
        /// including errors the shared handler takes over.
        /// </summary>
        async Task StartPurchase()
        {
            try
            {
                NavigationManager.ShowLoaderModal(Strings.wait, "");
                var user = await BellaUserHelper.Instance.GetUserAsync(useCachedVersion: false);
                var bearer = await BearerService.GetOrSaveNewBearerForUser(user.UserId);
                var paymentData = await NetsHelper.Instance.CreateSubscriptionPaymentRequest(_model, user, bearer.Token);

                NavigationManager.HideLoaderModal();
                NavigationManager.Show(new StartSubscriptionNetsCardFragment(paymentData), forceMaximized: false, context: null);
            }
            catch (Exception e)
            {
                if (!CommonExceptionHandler.HandleCommonExceptionMsg(NavigationHelper.NavigationManager, e))
                {
                    DiagnosticManager.Instance.SendException(typeof(NewTicketSubscriptionCardFragment), "Could not start subscription payment", e, false, nameof(StartPurchase));
                    NavigationManager.HideLoaderModal();
                    NavigationManager.ShowErrorModal(Strings.SharedTryAgainError);
                }
            }
            finally
            {
                NavigationManager.HideLoaderModal();
            }
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            // Reports the screen to analytics each time the card is shown.
            SetScreenAnalytics(AnalyticsConstants.Screen.TicketsNew, Class.SimpleName!);
        }
    }
}
