/*
 * Holds the state of a ticket purchase as it is put together (traveller counts, payment method,
 * addons and activation choice) and keeps a server-quoted price, offer ids and display strings in
 * step with it. Changes through SetTravellers, SetPaymentMethod or an addon's change event all
 * lead to TriggerPriceChangingEvent. It clears the current price and offers, fetches new offers
 * through BellaTicketHelper, and then raises PriceChangingFactorChanged and
 * FavoriteTicketValueChanged. Overlapping fetches are told apart by a request counter, so only the
 * newest response is applied. Whether checkout may proceed is kept in IsBuyStateValid, recomputed
 * by CheckIsBuyStateValid and announced through BuyStateValidChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Models
{
    /// <summary>
    /// SelectedPaymentMethod, AvailablePaymentMethods, IsLoadingPrice and IsBuyStateValid are not
    /// declared here, so they come from TransactionModel.
    /// </summary>
    public class BuyTicketModel : TransactionModel
    {
        /// <summary>
        /// Each event starts with an empty handler, so raising it with no outside subscribers does
        /// nothing instead of throwing.
        /// </summary>
        public event EventHandler PriceChangingFactorChangedEventHandler = (b, c) => { };
        public event EventHandler FavoriteTicketValueChangedEventHandler = (b, c) => { };
        public event EventHandler BuyStateValidChangedEventHandler = (b, c) => { };
        public event EventHandler StartOfValidityChangedEventHandler = (b, c) => { };
        public event EventHandler RequestProductErrorEventHandler = (b, c) => { };
        private bool _activateNow = true;
        private DateTime? _startOfValidity;
        /// <summary>
        /// Incremented once per UpdateOffersAndPrice call; a call whose id no longer equals this
        /// field has been overtaken by a newer call and drops its response.
        /// </summary>
        private int _priceRequestId;

        public List<TravellerItemModel> TravellerCategories { get; private set; }
        public IEnumerable<ZonePresentationV2> ZonePresentations { get; private set; }
        public ProductCategory ProductCategory { get; private set; }
        public string Description { get; private set; } = string.Empty;
        public string ZoneDescription { get; private set; } = string.Empty;
        public DateTime? StartOfValidity
        {
            // The setter raises StartOfValidityChanged on every assignment, even when the value is
            // unchanged, and also when the constructor sets the scheduled default.
            get => _startOfValidity; set
            {
                _startOfValidity = value;
                StartOfValidityChangedEventHandler.Invoke(this, EventArgs.Empty);
            }
        }
        public int TravellerLimit { get; private set; }
        public bool ActivateNow
        {
            get => _activateNow;
            // Changing this only raises FavoriteTicketValueChanged; it does not start a price
            // refresh.
            set
            {
                _activateNow = value;
                FavoriteTicketValueChangedEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }
        public ActivationType ActivationType { get; private set; }
        // The name is CheckoutDescription since the purchase button is where the information ends up. Think of this property as the string
        // that is displayed on the checkout button.
        public string CheckoutDescription { get; private set; } = Strings.accessibilityJourneyBuyTicketButtonLabel;
        /// <summary>
        /// Copied from the response's TotalAmount100; TriggerPriceChangingEvent resets it to 0
        /// before each fetch, and CheckIsBuyStateValid treats 0 or less as not buyable.
        /// </summary>
        public int TotalPrice { get; private set; }
        /// <summary>
        /// Cleared in place before each fetch and replaced with a new list when a fetch succeeds.
        /// </summary>
        public IList<int> OffersIds { get; private set; }

        public Addon[] TicketAddons { get; private set; }

        public string ActivateLater { get; private set; }

        public BuyTicketModel(BuyableProductCategory buyableProductCategory, IEnumerable<ZonePresentationV2> zones)
        {
            ZonePresentations = zones;
            OffersIds = new List<int>();
            ProductCategory = buyableProductCategory.ProductCategory;
            // Every category starts at zero travellers, so a new model is never buyable until
            // counts are set.
            TravellerCategories = buyableProductCategory.TravellerCategories.Select(t => new TravellerItemModel(t, 0)).ToList();
            AvailablePaymentMethods = buyableProductCategory.Paymethods;
            TravellerLimit = buyableProductCategory.ProductCategory.TravellerLimit;
            MaxNumberOfTravellersPerCategory = buyableProductCategory.ProductCategory.MaxNumberOfTravellersPerCategory;
            SelectedPaymentMethod = Paymethod.None;
            // Each addon's change event is wired to OnAddonChanged, so editing an addon value
            // starts a new price fetch.
            TicketAddons = buyableProductCategory.Addons.Select(x =>
            {
                Addon addon = x;
                addon.AddonChangedEventHandler += OnAddonChanged;
                return addon;
            }).ToArray();

            _activateNow = true;
            LatestActivation = buyableProductCategory.LatestActivation;

            Description = Strings.BuyTicketCardTicketDescriptionDefault;
            // Now must be offered; Later is then preferred over Scheduled. Example: {Now,
            // Scheduled} gives Scheduled, {Now, Later, Scheduled} gives Later, {Now} stays Now.
            if (buyableProductCategory.ActivationTypes.Contains(ActivationType.Now))
            {
                ActivationType = ActivationType.Now;
                if (buyableProductCategory.ActivationTypes.Contains(ActivationType.Later))
                {
                    ActivationType = ActivationType.Later;
                }
                else if (buyableProductCategory.ActivationTypes.Contains(ActivationType.Scheduled))
                {
                    ActivationType = ActivationType.Scheduled;
                    // A scheduled ticket defaults to the local midnight of the adjusted current
                    // time, expressed in UTC, and this assignment raises StartOfValidityChanged.
                    StartOfValidity = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.LocalMidnightAsUtcDate();
                }
            }
            else
            {
                // Reached for any category whose ActivationTypes lacks Now, even if it lists Later
                // or Scheduled.
                throw new Exception("BuyableProductCategory did not contain any known activationtypes. Without this a ticket can not be bought. See if app needs new rules to accomodate activationtypes");
            }

            // Computes the starting buy state; with zero travellers and Paymethod.None it is
            // false.
            CheckIsBuyStateValid();
        }

        /// <summary>
        /// Applies a saved favorite's traveller counts and addon values. It starts no price fetch
        /// of its own; the caller or an addon change event has to do that.
        /// </summary>
        public void UpdateWithFavorite(FavoriteTicket favoriteTicket)
        {
            // Only the category Id is filled in, because the private SetTravellers looks
            // categories up by Id alone. An Id not offered by this product throws
            // CouldNotAddTravellersException.
            SetTravellers(favoriteTicket.SelectedTravellerCategories.Select(x => new TravellerItemModel(new TravellerCategory() { Id = x.TravellerCategoryId }, x.NumberOfTravellers)).ToList(), false);

            // Each favorite addon must match a current addon by Id; values are copied one at a
            // time, so a throw leaves earlier addons and the traveller counts already applied.
            foreach (var addon in favoriteTicket.TicketAddons)
            {
                var found = false;
                foreach (var ticketAddon in TicketAddons)
                {
                    if (addon.Id == ticketAddon.Id)
                    {
                        found = true;
                        switch (ticketAddon.Type)
                        {
                            case AddonType.Boolean:
                                break;
                            case AddonType.String:
                                break;
                            case AddonType.Integer:
                                if (addon.ParseIntValue() < ticketAddon.MinValue && addon.ParseIntValue() > ticketAddon.MinValue)
                                {
                                    throw new AddonFromFavoriteIsOutdatedException();
                                }
                                break;
                        }
                        ticketAddon.Value = addon.Value;
                    }
                }

                // A favorite addon with no matching Id in TicketAddons means the saved favorite no
                // longer fits this product.
                if (!found)
                {
                    throw new AddonFromFavoriteIsOutdatedException();
                }
            }
        }

        /// <summary>
        /// The async void handler lets an event subscriber start the awaited refresh.
        /// </summary>
        private async void OnAddonChanged(object sender, EventArgs e)
        {
            await TriggerPriceChangingEvent();
        }

        //Added an integer overload for the ViewModel which can not handle enums for radio buttons.
        public void SetPaymentMethod(int paymentMethod, bool shouldUpdatePrice = true)
        {
            // The cast is not range-checked; an int with no matching Paymethod member is passed on
            // as is.
            SetPaymentMethod((Paymethod)paymentMethod, shouldUpdatePrice);
        }

        public void SetPaymentMethod(Paymethod paymentMethod, bool shouldUpdatePrice = true)
        {
            SelectedPaymentMethod = paymentMethod;
            // The refresh is handed to FireAndForgetSafeAsync instead of being awaited, so this
            // method returns before the new price arrives.
            if (shouldUpdatePrice) Extensions.TaskExtensions.FireAndForgetSafeAsync(TriggerPriceChangingEvent(), typeof(BuyTicketModel));
        }

        public int TotalTravellerCount => TravellerCategories.Select(x => x.NumberOfTravellers).Sum();

        public int MaxNumberOfTravellersPerCategory { get; private set; }

        public DateTime? LatestActivation { get; private set; }

        public string CorrelationId { get; internal set; }

        /// <summary>
        /// Sets one category's count. A negative value always throws. Otherwise the value is
        /// accepted if the current total across categories is within PurchaseUpperLimit or the
        /// value is within IndividualMaxNumberOfTravellers. The total is read before this
        /// category's new count is written.
        /// </summary>
        private void SetTravellers(int travellerCategoryId, int value)
        {
            if ((TravellerCategories.Sum(t => t.NumberOfTravellers) <= Constants.Instance.PurchaseUpperLimit || value <= Constants.Instance.IndividualMaxNumberOfTravellers) && value >= 0)
            {
                var model = TravellerCategories.FirstOrDefault(x => x.TravellerCategory.Id == travellerCategoryId);
                if (model is null)
                {
                    // Raised when the Id names no category of this product.
                    throw new CouldNotAddTravellersException($"Could not find the requested traveller category id. ID: {travellerCategoryId}");
                }
                model.NumberOfTravellers = value;
            }
            else
            {
                throw new CouldNotAddTravellersException($"Could not set the requested amount of travellers. Requested: {value}, max total: {Constants.Instance.PurchaseUpperLimit}");
            }
        }

        /// <summary>
        /// Applies counts in list order; if one entry throws, earlier entries stay applied and no
        /// price refresh starts.
        /// </summary>
        public void SetTravellers(List<TravellerItemModel> travellerCategories, bool shouldUpdatePrice = true)
        {
            foreach (TravellerItemModel traveller in travellerCategories)
            {
                SetTravellers(traveller.TravellerCategory.Id, traveller.NumberOfTravellers);
            }

            if (shouldUpdatePrice) Extensions.TaskExtensions.FireAndForgetSafeAsync(TriggerPriceChangingEvent(), typeof(BuyTicketModel));
        }

        /// <summary>
        /// Fetches offers for the current selection and copies price, offer ids and description
        /// strings from the reply. It always ends with the newest call clearing IsLoadingPrice and
        /// recomputing the buy state.
        /// </summary>
        private async Task UpdateOffersAndPrice()
        {
            // Interlocked.Increment gives each call a distinct id even when calls overlap.
            int requestId = System.Threading.Interlocked.Increment(ref _priceRequestId);
            try
            {
                IsLoadingPrice = true;
                // #1305 Don't request product offers if we don't have the required info (yet)
                if (SelectedPaymentMethod == Paymethod.None || TravellerCategories.Sum(t => t.NumberOfTravellers) == 0)
                {
                    // Without a payment method or at least one traveller, the loading flag is
                    // dropped so no request is sent.
                    IsLoadingPrice = false;
                }

                // Buying is disabled and announced before any request, so the user cannot check
                // out against a price that is being replaced.
                IsBuyStateValid = false;
                BuyStateValidChangedEventHandler?.Invoke(this, EventArgs.Empty);
                if (IsLoadingPrice)
                {
                    // ConfigureAwait(false) lets the code after this await, including the property
                    // writes and event raises, run off the calling thread.
                    ProductOffersResponse res = await BellaTicketHelper.Instance.GetProductOffers(SelectedPaymentMethod, TravellerCategories, ProductCategory, ZonePresentations.Select(x => x.ZoneId), TicketAddons.ToList()).ConfigureAwait(false);
                    // A newer call has started meanwhile; this response is out of date and is not
                    // applied.
                    if (requestId != System.Threading.Volatile.Read(ref _priceRequestId))
                    {
                        return;
                    }
                    TotalPrice = res.TotalAmount100;
                    OffersIds = res.ProductOffers.Select(t => t.Id).ToList();
                    Description = GenerateDescriptionString(res);
                    ActivateLater = GenerateActivationDescriptionString(res);
                    CheckoutDescription = GenerateCheckoutDescriptionString(res);
                }
            }
            catch (NoPaymentOrNoTravellersException)
            {
                // Catching because we have no use for reporting an error to BuyTicketViewModel, 
                // since if this exception is thrown, we have no information about payment method and travellers.
                // So no point in trying to update or give feedback to a user.
            }
            catch (Exception)
            {
                // Any other failure, including an empty offers list reaching First() below, is
                // reported through RequestProductErrorEventHandler.
                RequestProductErrorEventHandler?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                // Only the newest call clears the loading flag, so an older call finishing late
                // cannot hide a fetch still in progress.
                if (requestId == System.Threading.Volatile.Read(ref _priceRequestId))
                {
                    IsLoadingPrice = false;
                    CheckIsBuyStateValid();
                }
            }
        }

        /// <summary>
        /// The first offer's PurchaseInformation wins when present; otherwise the text is built
        /// from the zones and validity period.
        /// </summary>
        private string GenerateDescriptionString(ProductOffersResponse response)
        {
            // First() throws on an empty ProductOffers list; the exception is handled in
            // UpdateOffersAndPrice.
            if (!string.IsNullOrEmpty(response.ProductOffers.First().PurchaseInformation))
            {
                return response.ProductOffers.First().PurchaseInformation;
            }

            // Side effect: ZoneDescription is only refreshed on this path, not when
            // PurchaseInformation was returned above.
            ZoneDescription = string.Join(", ", GetZonesAsListStringFromProductOffers(response.ProductOffers));
            //Validity period in seconds is the same for all of the offers
            double validityPeriodInSeconds = response.ValidityPeriodInSeconds;

            // A single county-ticket offer anywhere in the list switches to the county wording.
            foreach (ProductOffer offer in response.ProductOffers)
            {
                //Checks the condition for county tickets, rather than if the length of the productOffers list > 1. 
                if (offer.IsCountyTicket)
                {
                    return string.Format(Strings.SharedCountyticketdescriptionText, ZoneDescription, validityPeriodInSeconds.SecondsToDaysOrHoursOrMinutes());
                }
            }
            return string.Format(Strings.SharedTicketdescriptionText, ZoneDescription, validityPeriodInSeconds.SecondsToDaysOrHoursOrMinutes());
        }

        /// <summary>
        /// Builds the checkout button's spoken label from price, validity, zones, traveller summary
        /// and payment method.
        /// </summary>
        private string GenerateCheckoutDescriptionString(ProductOffersResponse response)
        {
            string buyTicketButtonDescriptionString = Strings.accessibilityJourneyBuyTicketButtonLabel + ": " + response.TotalAmount100.ToDisplayPriceWithCurrency();
            string validityPeriodInfoString = Strings.TicketinfocardTimevalidityLabel + ": " + response.ValidityPeriodInSeconds.SecondsToDaysOrHoursOrMinutes();
            string traveleersInfoString = Strings.SharedZonesLabel + ": " + string.Join(",", GetZonesAsListStringFromProductOffers(response.ProductOffers).Select(x => $"'{x}'"));
            int numberOfTravellers;
            string travellerSummaryString = Strings.TicketinfocardTravellersLabel + ": " + TextGeneratorHelper.GetTravellerCategorySummary(out numberOfTravellers, TravellerCategories, true);
            string paymentMethodString = Strings.BuyticketcardPaymentmethodLabel + ": " + SelectedPaymentMethod.ToPaymentLabel();
            // The five parts are joined with ". ", for example "label: price. validity label:
            // period. zones label: 'A','B'. travellers label: summary. payment label: method".
            return string.Join(". ", buyTicketButtonDescriptionString, validityPeriodInfoString, traveleersInfoString, travellerSummaryString, paymentMethodString);
        }

        /// <summary>
        /// Collects zone codes from every offer, with each code appearing once. Example: offers
        /// with zones [A, B] and [B, C] give A, B and C.
        /// </summary>
        private List<string> GetZonesAsListStringFromProductOffers(IList<ProductOffer> offers)
        {
            // Saving the zone string names into a list
            List<string> zones = new();
            // Going through the list of product offers
            foreach (ProductOffer offer in offers)
            {
                // Going through the list of zone presentations in the offer
                // And adding each of the zones in all offers
                zones.AddRange(offer.Zones.Select(t => t.ZoneCode));
            }

            // When we iterate over the zones which were inside the product offers,
            // there is a possibility that there are duplicates. Therefore
            // we are using Distinct() extension method.
            return zones.Distinct().ToList();
        }

        /// <summary>
        /// Builds the activate-later text from the local midnight of the adjusted current time,
        /// moved forward by the response's TicketActivationLimitInMinutes through
        /// AddMinutesInSwedenUTC.
        /// </summary>
        private string GenerateActivationDescriptionString(ProductOffersResponse response)
        {
            var time = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.LocalMidnightAsUtcDate().AddMinutesInSwedenUTC(response.TicketActivationLimitInMinutes);
            var activatelater = time.ToLocalDateTimeFormat();
            return string.Format(Strings.ActivatelatermodalActivatelaterdescriptionText, activatelater);
        }

        /// <summary>
        /// Buyable only when there is at least one traveller, a payment method, a positive price
        /// and at least one offer id. Example: 2 travellers with a card but TotalPrice 0 while
        /// loading gives false.
        /// </summary>
        private bool CheckIsBuyStateValid()
        {
            bool newValidState = true;

            if (TravellerCategories.Sum(t => t.NumberOfTravellers) <= 0 || SelectedPaymentMethod == Paymethod.None)
            {
                newValidState = false;
            }
            if (TotalPrice <= 0 || !OffersIds.Any())
            {
                newValidState = false;
            }

            // The event is raised only when the state flips, not on every check.
            if (IsBuyStateValid != newValidState)
            {
                IsBuyStateValid = newValidState;
                BuyStateValidChangedEventHandler?.Invoke(this, EventArgs.Empty);
            }

            return IsBuyStateValid;
        }

        /// <summary>
        /// Public entry point for a price refresh. The reset happens first so that nothing reads
        /// the old price or offers as current while the fetch runs.
        /// </summary>
        public async Task TriggerPriceChangingEvent()
        {
            //Reset all offer ids and total price before updating offers and price.
            TotalPrice = 0;
            // Clear() empties the existing list in place; UpdateOffersAndPrice later swaps in a
            // new list.
            OffersIds.Clear();

            await UpdateOffersAndPrice();
            // Both events are raised once the fetch returns, whether it succeeded, failed or was
            // overtaken by a newer call.
            PriceChangingFactorChangedEventHandler?.Invoke(this, EventArgs.Empty);
            FavoriteTicketValueChangedEventHandler?.Invoke(this, EventArgs.Empty);
        }
    }
}
