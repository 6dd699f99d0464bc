using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using SubscriptionState = PELVARA.Bob.DTO.Subscription.SubscriptionState;

namespace PELVARA.App.Portable.Services
{
    /// <summary>
    /// The user's ticket subscriptions: the price of a subscription, completing one paid on the
    /// card payment page, the one to show, and cancelling.
    /// </summary>
    public class SubscriptionService
    {
        private static readonly Lazy<SubscriptionService> _instance = new Lazy<SubscriptionService>(() => new SubscriptionService());
        public static SubscriptionService Instance => _instance.Value;

        /// <summary>
        /// The order in which states are shown: the active subscription first, an expired one
        /// never.
        /// </summary>
        private static readonly SubscriptionState[] ShownStates =
        {
            SubscriptionState.Active, SubscriptionState.PendingExpiry, SubscriptionState.Stopped, SubscriptionState.Cancelled
        };

        private SubscriptionService()
        {
        }

        /// <summary>
        /// The offers and price of a card-paid subscription for one traveller of the category.
        /// </summary>
        public async Task<ProductOffersResponse> GetProductOffersSubscriptionNetsAsync(TravellerItemModel traveller, ProductCategory productCategory, IEnumerable<int> zoneIds)
        {
            var user = await BellaUserHelper.Instance.GetUserAsync(false).ConfigureAwait(false);
            var travellers = new List<TravellerItemModel> { new TravellerItemModel(traveller.TravellerCategory, 1) };
            return await ProductOperations.GetProductOffersAsync(Business.Enums.Paymethod.Nets, travellers, productCategory, zoneIds, new List<Addon>(), user).ConfigureAwait(false);
        }

        /// <summary>
        /// Completes the purchase started with the correlation id once its payment is done.
        /// </summary>
        public async Task<Subscription> CompleteSubscriptionPurchase(string correlationId)
        {
            var user = await BellaUserHelper.Instance.GetUserAsync(false).ConfigureAwait(false);
            var bearer = await BearerService.GetOrSaveNewBearerForUser(user.UserId).ConfigureAwait(false);
            var subscription = await SubscriptionOperations.CompleteSubscriptionPurchase(user, bearer.Token, correlationId).ConfigureAwait(false);
            return subscription;
        }

        /// <summary>
        /// The subscription to show: the active one, else a pending-expiry, stopped or cancelled
        /// one, newest first; null when the user has none of these.
        /// </summary>
        public async Task<Subscription?> GetImportantSubscription()
        {
            var user = await BellaUserHelper.Instance.GetUserAsync(false).ConfigureAwait(false);
            if (user == null) return null;
            var bearer = await BearerService.GetOrSaveNewBearerForUser(user.UserId).ConfigureAwait(false);
            var subscriptions = await SubscriptionOperations.GetSubscriptionsForUserAsync(user, bearer.Token).ConfigureAwait(false);
            return PickImportant((subscriptions ?? Enumerable.Empty<Subscription>()).ToList());
        }

        /// <summary>
        /// True when the backend cancelled the subscription with the correlation id.
        /// </summary>
        public async Task<bool> CancelSubscription(string correlationId)
        {
            var user = await BellaUserHelper.Instance.GetUserAsync(false).ConfigureAwait(false);
            var response = await SubscriptionOperations.CancelSubscription(user, correlationId).ConfigureAwait(false);
            return response?.Cancelled ?? false;
        }

        internal static Subscription? PickImportant(IList<Subscription> subscriptions)
        {
            return subscriptions
                .Where(s => ShownStates.Contains(s.State))
                .OrderBy(s => Array.IndexOf(ShownStates, s.State))
                .ThenByDescending(s => s.Created)
                .FirstOrDefault();
        }
    }
}
