/*
 * Keeps the backend's popular, special and subscription products in memory. They are stored as one
 * flat product list and one group list, and each product is tagged with its type and, when
 * grouped, its group id. SyncAsync replaces both lists together on success. The read methods
 * filter and sort those lists, and once the last successful sync is over an hour old they only
 * call RequestSync, which raises SyncRequestedEventHandler so that a listener runs the sync. The
 * subscription reads instead wait for a forced sync first. Progress is reported through
 * SyncStateUpdatedEventHandler and new content through ContentUpdatedEventHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Operations;
using Dto = PELVARA.Bob.DTO.PredefinedProduct;
using PredefinedType = PELVARA.Bob.DTO.PredefinedProduct.PredefinedType;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Singleton holding the predefined products from the backend: the popular tickets, the
    /// special tickets (loose or in groups) and the subscription products. They are kept in
    /// memory and synced again every hour.
    /// </summary>
    public class PredefinedProductsHelper : ISyncableHelper
    {
        /// <summary>
        /// The content counts as stale once this much time has passed since _lastSync, which only a
        /// successful sync sets.
        /// </summary>
        private static readonly TimeSpan Expiration = TimeSpan.FromHours(1);
        private static readonly PredefinedType[] SyncedTypes = { PredefinedType.Popular, PredefinedType.Special, PredefinedType.Subscription };

        private static PredefinedProductsHelper _instance;
        public static PredefinedProductsHelper Instance
        {
            get { return _instance ?? (_instance = new PredefinedProductsHelper()); }
        }

        /// <summary>
        /// Both lists are replaced as whole lists and never changed in place, so a caller holding
        /// an old list keeps a consistent snapshot.
        /// </summary>
        private List<PredefinedProduct> _products = new List<PredefinedProduct>();
        private List<PredefinedGroup> _groups = new List<PredefinedGroup>();
        /// <summary>
        /// MinValue makes IsResyncNeeded true until the first successful sync.
        /// </summary>
        private DateTime _lastSync = DateTime.MinValue;

        public event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler = delegate { };
        public event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler = delegate { };
        public event EventHandler ContentUpdatedEventHandler = delegate { };

        /// <summary>
        /// Starting at Succeeded keeps the first SyncAsync from being turned away by the Syncing
        /// guard, and SyncRequired starting true lets that first sync run without force.
        /// </summary>
        public SyncState CurrentSyncState { get; private set; } = SyncState.Succeeded;

        public bool SyncRequired { get; private set; } = true;

        private PredefinedProductsHelper()
        {
        }

        /// <summary>
        /// This only marks the content as pending and notifies; it fetches nothing itself. The flag
        /// makes the next SyncAsync run even when it is not forced.
        /// </summary>
        public void RequestSync(bool forceSync = false)
        {
            SyncRequired = true;
            SyncRequestedEventHandler.Invoke(this, new SyncRequestedEventArgs(forceSync));
        }

        public bool IsResyncNeeded()
        {
            // Both sides use the time adjusted by TimeDifferenceHelper. Example: after a sync at
            // 10:00 this is true from just after 11:00 on.
            return _lastSync + Expiration < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        }

        /// <summary>
        /// Fetches the predefined products when a sync is required or forced. Returns true while
        /// a sync is still pending (it failed), false when done or not needed.
        /// </summary>
        public async Task<bool> SyncAsync(bool forceSync = false)
        {
            // A sync that is already running makes a second call return false at once instead of
            // fetching twice.
            if (CurrentSyncState == SyncState.Syncing) return false;
            // SyncRequired is false here, so the call reports that nothing is pending.
            if (!SyncRequired && !forceSync) return SyncRequired;

            UpdateSyncState(SyncState.Syncing);
            try
            {
                // All three types come back in one call, so every sync rebuilds the whole content.
                var response = await ProductOperations.GetPredefinedProductOffersAsync(SyncedTypes).ConfigureAwait(false);
                var products = new List<PredefinedProduct>();
                var groups = new List<PredefinedGroup>();
                // A missing list at any level counts as empty, so a partial response yields fewer
                // entries instead of an exception.
                foreach (var productType in response.PredefinedProductTypes ?? new List<Dto.PredefinedProductType>())
                {
                    products.AddRange((productType.Products ?? new List<Dto.PredefinedProduct>()).Select(p => ToEntity(p, productType.Type, null)));
                    foreach (var group in productType.Groups ?? new List<Dto.PredefinedProductGroup>())
                    {
                        groups.Add(new PredefinedGroup
                        {
                            Id = group.Id,
                            Title = group.Title,
                            Subtitle = group.Subtitle,
                            Description = group.Description,
                            IconId = group.IconId,
                            ImageId = group.ImageId,
                            Sort = group.Sort,
                            Type = productType.Type
                        });
                        // Grouped products go into the same flat list as loose ones and are told
                        // apart only by their group id.
                        products.AddRange((group.Products ?? new List<Dto.PredefinedProduct>()).Select(p => ToEntity(p, productType.Type, group.Id)));
                    }
                }
                // Both lists are swapped only after the whole response has been converted, so a
                // failure leaves the previous content in place.
                _products = products;
                _groups = groups;
                SyncRequired = false;
                UpdateSyncState(SyncState.Succeeded);
                ContentUpdatedEventHandler.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                // Keeping the flag set makes the method return true and lets the next call try
                // again.
                SyncRequired = true;
                AnalyticsHelper.Instance.SendException(GetType(), "Could not sync predefined products", e, false, nameof(SyncAsync));
                UpdateSyncState(SyncState.Failed);
            }
            return SyncRequired;
        }

        /// <summary>
        /// The top level of a type: its groups and the active products outside any group, in sort
        /// order.
        /// </summary>
        public IEnumerable<IPredefinedPresentation> GetPredefinedByType(PredefinedType type)
        {
            // Stale content is still returned now; the request only asks a listener to sync.
            if (IsResyncNeeded()) RequestSync();
            var groups = _groups.Where(g => g.Type == type).Cast<IPredefinedPresentation>();
            // Grouped products are left out here because they are reached through their group, and
            // inactive products are hidden.
            var products = _products.Where(p => p.Type == type && p.GroupId == null && p.IsActive).Cast<IPredefinedPresentation>();
            // Groups and loose products share one sort order. Example: a group with Sort 2 and
            // products with Sort 1 and 3 come out as product, group, product. OrderBy is stable,
            // so on equal Sort values groups stay before products.
            return groups.Concat(products).OrderBy(SortOf).ToList();
        }

        /// <summary>
        /// The active products of one group, in sort order.
        /// </summary>
        public IEnumerable<IPredefinedPresentation> GetPredefinedProductsByGroupId(int groupId)
        {
            if (IsResyncNeeded()) RequestSync();
            return _products.Where(p => p.GroupId == groupId && p.IsActive).OrderBy(p => p.Sort).Cast<IPredefinedPresentation>().ToList();
        }

        /// <summary>
        /// The popular products followed by the user's favourite tickets.
        /// </summary>
        public async Task<IEnumerable<IPredefinedPresentation>> GetPredefinedAndFavorites()
        {
            // GetPredefinedByType already returns a new list, so adding the favourites does not
            // touch the cached products.
            var popular = GetPredefinedByType(PredefinedType.Popular).ToList();
            var favoriteTickets = await FavoriteTicketHelper.Instance.GetAllFavoriteTicketsAsync().ConfigureAwait(false);
            popular.AddRange(favoriteTickets.Select(t => t.ToPredefinedProduct()));
            return popular;
        }

        public async Task<IEnumerable<PredefinedProduct>> GetSubscriptionProductsAsync()
        {
            // If the forced sync fails, the old content or an empty list is returned.
            await SyncIfEmptyAsync().ConfigureAwait(false);
            return _products.Where(p => p.Type == PredefinedType.Subscription && p.IsActive).OrderBy(p => p.Sort).ToList();
        }

        /// <summary>
        /// The subscription product with the id, or null.
        /// </summary>
        public async Task<PredefinedProduct> GetSubscriptionProductAsync(int productId)
        {
            return (await GetSubscriptionProductsAsync().ConfigureAwait(false)).FirstOrDefault(p => p.Id == productId);
        }

        /// <summary>
        /// What a chosen entry is: a group, a product, the medical-trip entry or the voucher entry.
        /// </summary>
        public PredefinedPresentationEventArgs PredefinedProductToEventArgs(IPredefinedPresentation presentation)
        {
            // An entry that is none of the four types gets all four flags false.
            return new PredefinedPresentationEventArgs(
                presentation.Id,
                presentation.Type,
                isGroup: presentation is PredefinedGroup,
                isProduct: presentation is PredefinedProduct,
                isHospital: presentation is Hospital,
                isVoucher: presentation is VoucherPresentation);
        }

        private async Task SyncIfEmptyAsync()
        {
            // Forcing the sync skips the SyncRequired check, which a successful sync may have
            // cleared before the hour ran out.
            if (!_products.Any() || IsResyncNeeded())
                await SyncAsync(true).ConfigureAwait(false);
        }

        private static int SortOf(IPredefinedPresentation presentation)
        {
            // Any other kind sorts after every group and product.
            return presentation switch
            {
                PredefinedGroup group => group.Sort,
                PredefinedProduct product => product.Sort,
                _ => int.MaxValue
            };
        }

        /// <summary>
        /// Every collection is copied into a new list, and a missing one becomes an empty list; the
        /// group id is null for loose products.
        /// </summary>
        private static PredefinedProduct ToEntity(Dto.PredefinedProduct product, PredefinedType type, int? groupId)
        {
            return new PredefinedProduct
            {
                Id = product.Id,
                Title = product.Title,
                Subtitle = product.Subtitle,
                Description = product.Description,
                IconId = product.IconId,
                Sort = product.Sort,
                IsActive = product.IsActive,
                GroupId = groupId,
                Type = type,
                Zones = product.Zones?.ToList() ?? new List<PELVARA.Bob.DTO.Zones.ZonePresentationV2>(),
                BuyableProductCategories = (product.BuyableProductCategories ?? new List<PELVARA.Bob.DTO.BellaProduct.BuyableProductCategory>())
                    .Select(c => (BuyableProductCategory)c).ToList(),
                FareCategories = product.FareCategories?.ToList() ?? new List<int>(),
                ProductProperties = product.ProductProperties?.ToList() ?? new List<int>()
            };
        }

        private void UpdateSyncState(SyncState syncState)
        {
            CurrentSyncState = syncState;
            // Only success moves _lastSync, so after a failure the content still counts as stale.
            if (syncState == SyncState.Succeeded)
                _lastSync = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            SyncStateUpdatedEventHandler.Invoke(this, new SyncStateEventArgs(syncState));
        }
    }
}
