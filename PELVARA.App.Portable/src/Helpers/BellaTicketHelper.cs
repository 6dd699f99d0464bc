/*
 * Keeps one process-wide, lazily created cache of the user's tickets and of recently sent tickets,
 * backed by the storage repositories and refreshed from the backend. The read methods answer from
 * the cache and, when it was never loaded from storage or the last successful sync is older than
 * 30 minutes, only raise a sync request event instead of syncing themselves. SyncTicketsAsync does
 * the real work: it loads storage once, fetches tickets for the user's bearer tokens, updates
 * storage and the cache, and recomputes each ticket's bearer flag. Buy retries on counter or
 * signature errors and falls back to polling Verify, saves any ticket it gets and reports progress
 * through events. Voucher and hospital lookups add their tickets to storage and the cache
 * directly, outside the regular sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Business.Repositories;
using PELVARA.Api.DTO.Error;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;
using PELVARA.Bob.DTO.Ticket;
using Microsoft.Maui.Storage;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Reached only through Instance. SyncRequired, CurrentSyncState, both caches and the pending
    /// purchase models are shared fields of that single object, read and changed by every method
    /// below.
    /// </summary>
    public class BellaTicketHelper : ISyncableHelper, IObservableContentHelper
    {
        /// <summary>
        /// Stays false until the first SyncTicketsAsync has loaded the stored tickets. While it is
        /// false, IsResyncNeeded returns true whatever the time.
        /// </summary>
        private bool _loadedFromStorage = false;
        /// <summary>
        /// Number of Verify polls. Each poll waits one second first, so a verification that never
        /// succeeds takes at least about three seconds plus the call times.
        /// </summary>
        private const int MaxTryCount = 3;
        /// <summary>
        /// Upper bound on buy calls while the backend keeps answering INVALID_SIGNATURE_OR_COUNTER.
        /// The first attempt counts toward it, so at most 10 calls are made.
        /// </summary>
        private const int MaxCounterCorrections = 10;

        /// <summary>
        /// Set only when a sync reaches Succeded. Until then it holds DateTime.MinValue, which
        /// already makes the cache count as stale.
        /// </summary>
        private DateTime _lastSync;
        /// <summary>
        /// Staleness window of 30 minutes used by IsResyncNeeded.
        /// </summary>
        private TimeSpan _experation = new TimeSpan(0, 30, 0);
        /// <summary>
        /// A full sync replaces this list wholesale. SaveAsync, the voucher and hospital lookups,
        /// Wipe and UpdateLocalTicketCacheIfSendTicketFailed change it in place.
        /// </summary>
        private IList<BellaTicket> _cachedBellaTickets;
        /// <summary>
        /// Filled from storage on each successful sync and trimmed there to tickets sent in the
        /// last 30 days.
        /// </summary>
        private IList<SentTicket> _cachedSentTickets = new List<SentTicket>();
        /// <summary>
        /// Ids of blacklisted tickets already announced through TicketBlacklistedEventHandler. The
        /// list lives only in memory, so a new process announces them again.
        /// </summary>
        private IList<int> _notifiedBlacklistedTickets = new List<int>();

        /// <summary>
        /// Purchases waiting for completion, keyed by reference. AddBuyTicketModel fills it and
        /// Buy(string) removes an entry before buying.
        /// </summary>
        private Dictionary<string, BuyTicketModel> _buyTicketModels = new Dictionary<string, BuyTicketModel>();

        private static BellaTicketHelper _instance;
        public static BellaTicketHelper Instance
        {
            // Created on first access. That first access also runs the constructor's subscription
            // to notification-driven sync requests.
            get { return _instance ?? (_instance = new BellaTicketHelper()); }
        }

        public SyncState CurrentSyncState { get; private set; }

        public bool SyncRequired { get; private set; }

        /// <summary>
        /// Only marks the cache as needing a sync and notifies subscribers, passing forceSync in
        /// the event args. The actual sync happens when a subscriber calls SyncTicketsAsync.
        /// </summary>
        public void RequestSync(bool forceSync = false)
        {
            SyncRequired = true;
            SyncRequestedEventHandler.Invoke(this, new SyncRequestedEventArgs(forceSync));
        }

        /// <summary>
        /// Uses the adjusted UTC clock. Example: last sync at 10:00, so the window ends at 10:30;
        /// at 10:31 the result is true, and at exactly 10:30 it is false because the comparison is
        /// strict.
        /// </summary>
        public bool IsResyncNeeded()
        {
            return !_loadedFromStorage || _lastSync + _experation < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        }

        /// <summary>
        /// _lastSync is stamped before the event fires, so a handler that calls IsResyncNeeded
        /// already sees the new time.
        /// </summary>
        private void UpdateSyncState(SyncState syncState)
        {
            CurrentSyncState = syncState;
            if (syncState == SyncState.Succeded)
            {
                _lastSync = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            }
            SyncStateUpdatedEventHandler.Invoke(this, new SyncStateEventArgs(syncState));
        }

        /// <summary>
        /// Each event starts with an empty delegate, so the plain Invoke calls in this class work
        /// even when nobody has subscribed.
        /// </summary>
        public event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler = delegate { };
        public event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler = delegate { };
        public event EventHandler TicketBlacklistedEventHandler = delegate { };
        public event EventHandler BuyTicketSwishCompleteEventHandler = delegate { };
        public event EventHandler<BuyTicketDoneEventArgs> BuyTicketDoneEventHandler= delegate { };
        public event EventHandler BuyTicketBuyingEventHandler = delegate { };
        public event EventHandler<BuyTicketVerifyingEventArgs> BuyTicketVerifyingEventHandler = delegate { };
        public event EventHandler<BuyTicketFailedEventArgs> BuyTicketFailedEventHandler = delegate { };
        public event EventHandler<SyncVoucherOrHospitalTicketsDoneEventArgs> SyncVoucherOrHospitalTicketsDoneEventHandler = delegate { };
        public event EventHandler<SyncVoucherTicketsFailedEventArgs> SyncVoucherTicketsFailedEventHandler = delegate { };
        public event EventHandler ContentUpdatedEventHandler = delegate { };

        /// <summary>
        /// Starting with SyncRequired true and the state Succeded lets the first SyncTicketsAsync
        /// call pass the Syncing guard and actually sync.
        /// </summary>
        private BellaTicketHelper()
        {
            _cachedBellaTickets = new List<BellaTicket>();
            SyncRequired = true;
            CurrentSyncState = SyncState.Succeded;
            NotificationHelper.Instance.TicketsSyncEventHandler += OnTicketsRequireSync;
        }

        /// <summary>
        /// Transfers a ticket to the given phone number and stores it as a sent ticket on success.
        /// </summary>
        /// <returns></returns>
        public async Task<TransferTicketResponse> TransferTicketAsync(int _ticketId, string phoneNumber)
        {
            var user = BellaUserHelper.Instance.Get();
            var bellaTicket = _cachedBellaTickets.First(ticket => ticket.Id == _ticketId);

            // The transfer is authorised with the user's numeric id and secret.
            var r = await TicketOperations.TransferTicketAsync(user.UserIdInt, user.Secret, _ticketId, phoneNumber);

            // Only a successful transfer is recorded as a sent ticket. The stored SentTicket
            // reaches _cachedSentTickets only when the next successful sync reloads them.
            if (r.Result && bellaTicket != null)
            {
                var sentTicket = new SentTicket(bellaTicket, phoneNumber);
                await StorageManager.Instance.SentTicketRepository.SaveAsync(sentTicket);
            }
            return r;
        }

        public async Task<ProductOffersResponse> GetProductOffers(Paymethod selectedPaymentMethod, List<TravellerItemModel> selectedTravellerCategories, ProductCategory _productCategory, IEnumerable<int> zoneIDs, List<Addon> selectedAddons)
        {
            // Rejects the request before any backend call. Example: two traveller categories with
            // 0 travellers each sum to 0, so the exception is thrown.
            if (selectedPaymentMethod == Paymethod.NoneSelected || selectedTravellerCategories.Sum(t => t.NumberOfTravellers) <= 0) 
                throw new NoPaymentOrNoTravellersException();

            return await ProductOperations.GetProductOffersAsync(selectedPaymentMethod, selectedTravellerCategories, _productCategory, zoneIDs, selectedAddons, BellaUserHelper.Instance.Get());
        }

        public async Task<List<BellaTicket>> GetUnusedTicketsFromStorageAsync()
        {
            // Reads straight from storage, without using the in-memory cache and without a
            // staleness check.
            var bellaTickets =  await StorageManager.Instance.BellaTicketsV2.AllUsableAsync().ConfigureAwait(false);
            return bellaTickets.OrderByStatusAndActivation().ToList();
        }

        /// <summary>
        /// Gets all owned and not expired BellaTickets ordered by active, then inactive then blacklisted
        /// </summary>
        /// <returns></returns>
        public List<BellaTicket> GetAllActiveAndOwned()
        {
            // A stale cache only triggers a request here. The current cache, which may be stale or
            // still empty before the first load, is returned at once.
            if (IsResyncNeeded())
            {
                RequestSync();
            }

            return _cachedBellaTickets.AllOwnedAndNotExpired().OrderByStatusAndActivation().ToList();
        }

        /// <summary>
        /// Syncs the tickets (forced or when required), then returns them all, ordered by active,
        /// then inactive then blacklisted.
        /// </summary>
        public async Task<List<BellaTicket>> GetAllTickets(bool forceSync = false)
        {
            // If another sync is already running, SyncTicketsAsync returns right away, and this
            // returns whatever is cached at that moment.
            await SyncTicketsAsync(forceSync).ConfigureAwait(false);
            return _cachedBellaTickets.OrderByStatusAndActivation().ToList();
        }

        /// <summary>
        /// True when an owned ticket of the product category has not expired yet.
        /// </summary>
        public async Task<bool> HasActiveTicketOfType(int productCategoryId)
        {
            // Forces a sync only when the cache is stale. If that sync fails, the answer comes
            // from whatever is already cached.
            if (IsResyncNeeded())
                await SyncTicketsAsync(true).ConfigureAwait(false);
            // A ticket without a product category never matches, because the null-conditional
            // comparison gives false.
            return _cachedBellaTickets.AllOwnedAndNotExpired().Any(t => t.ProductCategory?.Id == productCategoryId);
        }

        /// <summary>
        /// Issues the medical-trip tickets for a date of birth and the four characters after it,
        /// which together make the personal number the hospital tickets are issued to (in its
        /// normalized form when it is valid).
        /// </summary>
        public Task IssueHospitalTicketWithDoB(string dateOfBirth, string hospitalCode)
        {
            // Both parts are trimmed and joined with a hyphen. Example: " 19800101" and "ab12 "
            // become "19800101-ab12", and a null part becomes empty, so null and "x" give "-x".
            var code = $"{dateOfBirth?.Trim()}-{hospitalCode?.Trim()}";
            // The normalized form replaces the code only when validation passes and gives a
            // non-empty value; otherwise the joined text is sent as is. SyncTicketsForHospital
            // upper-cases it either way.
            if (InputValidation.ValidateHospitalCode(code, out var normalized) && !string.IsNullOrEmpty(normalized))
                code = normalized;
            return SyncTicketsForHospital(code);
        }

        /// <summary>
        /// Updates the local ticket in the cache only if the BEB don't manage to update it
        /// </summary>
        /// <param name="id"> id on ticket</param>
        /// <param name="receivingCustomerId">the id of the receiving customer</param>
        public void UpdateLocalTicketCacheIfSendTicketFailed(int id, int receivingCustomerId)
        {
            try
            {
                // Changes only the cached ticket's owner; storage is not touched. If no cached
                // ticket has the id, the resulting exception is reported to analytics below
                // instead of propagating.
                _cachedBellaTickets.FirstOrDefault(t => t.Id == id).UserId = receivingCustomerId;
                ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(typeof(BellaTicketHelper), "Failed to update local ticket cache.", e);
            }
        }


        /// <summary>
        /// Gets all usable BellaTickets ordered by active, then inactive then blacklisted
        /// Usable tickets are tickets that are active, have activations and not expired
        /// </summary>
        /// <returns></returns>
        public List<BellaTicket> GetUnusedTickets()
        {
            // Same rule as the other cached reads: a stale cache only raises a sync request, and
            // the current contents are returned.
            if (IsResyncNeeded())
            {
                RequestSync();
            }

            return _cachedBellaTickets.AllUsable().OrderByStatusAndActivation().ToList();
        }


        /// <summary>
        /// Gets all tickets that are expired and tickets that are no longer owned
        /// </summary>
        /// <returns></returns>
        public List<IUsedTicket> GetExpiredAndSentTickets()
        {
            if (IsResyncNeeded())
            {
                RequestSync();
            }

            // Expired tickets are viewed as IUsedTicket and merged with the sent tickets kept by
            // the last sync, then sorted together.
            return _cachedBellaTickets.AllExpired().Select(t => t as IUsedTicket).Concat(_cachedSentTickets).OrderForUsedAndSentTickets().ToList();
        }


        /// <summary>
        /// Storage is written first. The cached copy with the same id is then replaced, and the
        /// bearer flag is set before the ticket re-enters the cache. Between the removal and the
        /// add, the cache briefly has no entry for that id.
        /// </summary>
        public async Task SaveAsync(IStorageManager storageManager, BellaTicket ticket)
        {
            await storageManager.BellaTicketsV2.SaveAsync(ticket).ConfigureAwait(false);
            var existingTicket = _cachedBellaTickets.FirstOrDefault(t => t.Id == ticket.Id);
            if(existingTicket != null)
            {
                _cachedBellaTickets.Remove(existingTicket);                
            }
            await SetAuxiliaryInfoOnTicket(ticket).ConfigureAwait(false);


            _cachedBellaTickets.Add(ticket);
            ContentUpdatedEventHandler.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// GetS the ticket for the given Id from the cache.
        /// If the cache is stale a resync request call is made
        /// </summary>
        /// <param name="id">The id of the ticket</param>
        /// <returns></returns>
        public BellaTicket GetTicket(int id)
        {
            if (IsResyncNeeded())
            {
                RequestSync();
            }

            // Returns null when no cached ticket has the id.
            return _cachedBellaTickets.FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// GetS all tickets ordered by active, then inactive then blacklisted from the cache
        /// If the cache is stale a sync request call is made
        /// </summary>
        /// <returns></returns>
        public List<BellaTicket> GetTickets()
        {
            if (IsResyncNeeded())
            {
                RequestSync();
            }

            // Sorted with the same order as the other list reads, so every view shows tickets in a
            // consistent order.
            var ordered = _cachedBellaTickets
                .OrderByStatusAndActivation()
                .ToList();
            return ordered;
        }

        /// <summary>
        /// Sync all tickets by updating the cache and the database with the latest from the backend.
        /// This method only syncs if the SyncRequired is set to true and the currentSyncState is not already in a sync state or forceSync is set to true.
        /// A sync is requested by the setting of SyncRequired to true using RequestSync or calling SyncTicketsAsync with forceSync set to true.
        /// If sync failed CurrentSyncState is set to failed and SyncRequired set to true. The next request for sync will continue.
        /// If sync succeeded SyncRequired set to false and CurrentSyncState is set to succeded.
        /// </summary>
        /// <returns>If sync is required, if the sync failed</returns>
        public async Task<bool> SyncTicketsAsync(bool forceSync = false)
        {
            // Returns true while a sync is still needed, meaning it failed or was never done. It
            // returns false after success, when nothing was required, and also when another sync
            // is already running.
            var bellaTicketRepository = StorageManager.Instance.BellaTicketsV2;
            // Reentrancy guard. A call made while a sync is running returns false at once and does
            // no work.
            if (CurrentSyncState == SyncState.Syncing) return false;

            // Without a request or forceSync, nothing is fetched and the current SyncRequired,
            // false here, is returned.
            if (SyncRequired || forceSync)
            {
                try
                {
                    // The state becomes Syncing before the first await, so a call arriving during
                    // the network work stops at the guard above.
                    UpdateSyncState(SyncState.Syncing);
                    // The stored tickets are loaded once, so cached reads have data even if the
                    // network fetch below fails.
                    if(_loadedFromStorage == false)
                    {
                        _cachedBellaTickets = await SetAuxiliaryInfoOnTickets(await StorageManager.Instance.BellaTicketsV2.AllAsync().ConfigureAwait(false));
                        _loadedFromStorage = true;
                        ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);
                    }
                    var tickets = new List<BellaTicket>();

                    // The id is null when there is no verified user; the token lookup then
                    // receives a null string.
                    var userId = await GetVerifiedUserIdLocal().ConfigureAwait(false);   
                    var tokens = await BearerRepository.Instance.GetTokens(userId?.ToString()).ConfigureAwait(false);   

                    // One request covers every bearer token found for the user. Each returned
                    // ticket is then converted to BellaTicket.
                    var responseUser = await TicketOperations.GetTicketsForTokensAsync(tokens, userId).ConfigureAwait(false);

                    tickets.AddRange(responseUser.Select(t => (BellaTicket)t));
                    // Storage is updated before the cache is replaced. If this throws, the cache
                    // keeps its previous tickets and the sync is marked failed.
                    await bellaTicketRepository.SyncAsync(tickets).ConfigureAwait(false);

                    _cachedBellaTickets = await SetAuxiliaryInfoOnTickets(tickets).ConfigureAwait(false);
                    _cachedSentTickets = await StorageManager.Instance.SentTicketRepository.AllAsync().ConfigureAwait(false);
                    // Drops sent tickets that are 30 days old or older. Example: sent 29 days ago
                    // is kept, while exactly 30 days or 31 days ago is dropped, because the
                    // comparison is strict.
                    _cachedSentTickets = _cachedSentTickets.Where(t => (TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted - t.TicketSentTime < TimeSpan.FromDays(30))).ToList();
                    // Success is recorded and content listeners are notified before the blacklist
                    // check, so that notification comes after the list update.
                    SyncRequired = false;
                    UpdateSyncState(SyncState.Succeded);
                    ContentUpdatedEventHandler.Invoke(this, new EventArgs());

                    // Only ids not announced before set the flag, and at most one event is raised
                    // however many new ones there are. Example: three newly blacklisted tickets
                    // lead to one event and three ids recorded.
                    var blacklistedTickets = tickets.Where(t => t.IsBlacklisted).ToList();
                    var notifyBlacklistedTicket = false;
                    foreach (BellaTicket ticket in blacklistedTickets)
                    {
                        if (!_notifiedBlacklistedTickets.Contains(ticket.Id))
                        {
                            _notifiedBlacklistedTickets.Add(ticket.Id);
                            notifyBlacklistedTicket = true;
                        }
                    }
                    if (notifyBlacklistedTicket)
                        TicketBlacklistedEventHandler?.Invoke(this, new EventArgs());
                }
                catch (ServiceCallFailedException)
                {
                    // Keeping SyncRequired true makes the next call retry, while the cache keeps
                    // its previous contents.
                    SyncRequired = true;
                    UpdateSyncState(SyncState.Failed);
                }
                catch (BackendErrorException bex)
                {
                    SyncRequired = true;
                    UpdateSyncState(SyncState.Failed);
                    // Any of these authentication-related codes also forces a sync of the user.
                    if (bex.Error.ErrorCode == BackendErrorCode.USER_AUTHENTICATION_FAILED
                    || bex.Error.ErrorCode == BackendErrorCode.TOKEN_ERROR
                    || bex.Error.ErrorCode == BackendErrorCode.INVALID_USER_SECRET
                    || bex.Error.ErrorCode == BackendErrorCode.INVALID_TOKEN)
                    {
                        BellaUserHelper.Instance.RequestSync(true);
                    }
                }
                catch (Exception)
                {
                    // Any other failure is handled the same way: it is not rethrown, and the
                    // result is reported through the Failed state and the true return value.
                    SyncRequired = true;
                    UpdateSyncState(SyncState.Failed);
                }
            }
            // After success this is false; after any caught failure it is true.
            return SyncRequired;   
        }

        /// <summary>
        /// Wipes all tickets. Triggered on server side error
        /// </summary>
        /// <param name="storageManager"></param>
        public async Task Wipe(IStorageManager storageManager)
        {
            try
            {
                // Tickets assigned to the device survive in both storage and the cache; all other
                // tickets and every sent ticket are removed.
                await storageManager.BellaTicketsV2.DeleteAsync(t => t.AssignedToDevice == false);
                _cachedBellaTickets = _cachedBellaTickets.Where(t => t.AssignedToDevice == true).ToList();

                await storageManager.SentTicketRepository.DeleteAllAsync().ConfigureAwait(false);
                _cachedSentTickets.Clear();

                // The next sync will run, and the state is set to Succeded directly without
                // raising SyncStateUpdatedEventHandler. _loadedFromStorage and _lastSync are left
                // as they were.
                SyncRequired = true;
                CurrentSyncState = SyncState.Succeded;

                ContentUpdatedEventHandler?.Invoke(this, new EventArgs());
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(typeof(BellaTicketHelper), "Failed to wipe tickets", e);
            }
        }

        /// <summary>
        /// Activates a ticket and updates the local cache and the database
        /// </summary>
        /// <param name="ticketId"></param>
        /// <returns></returns>
        public async Task<BellaTicket> ActivateTicketAsync(int ticketId)
        {
            var user = BellaUserHelper.Instance.Get();
            // The bearer token is looked up by the user's string id, while the activation call
            // uses the numeric id.
            var bearerToken = await BearerRepository.Instance.GetBearerTokenForUserAsync(user.UserId).ConfigureAwait(false);
            var response = await TicketOperations.ActivateTicketAsync(user.UserIdInt, ticketId, user.Secret, bearerToken);
            // A ticket is saved only when the converted response is non-null. Syncs of both the
            // user and the tickets are requested in every case.
            var ticket = (BellaTicket)response;

            if (ticket != null)
            {
                await SaveAsync(StorageManager.Instance, ticket);
            }

            BellaUserHelper.Instance.RequestSync();
            RequestSync();
            return ticket;
        }

        /// <summary>
        /// Completes the buying of a ticket after complete of swish payment
        /// </summary>
        /// <param name="reference">The ticket reference</param>
        /// <returns></returns>
        public async Task CompleteSwishPurchase(string reference)
        {
            // Raised before the purchase starts, with null event args.
            BuyTicketSwishCompleteEventHandler?.Invoke(this, null);
            await Buy(reference);
        }

        /// <summary>
        /// Completes the buying of a ticket by calling the backend service
        /// </summary>
        /// <param name="reference">The ticket reference</param>
        /// <returns></returns>
        public async Task Buy(string reference)
        {
            // An unknown reference does nothing and raises no events. The model is removed before
            // buying, so a repeated call with the same reference is a no-op.
            if (_buyTicketModels.ContainsKey(reference))
            {
                var model = _buyTicketModels[reference];
                _buyTicketModels.Remove(reference);
                await Buy(model);
            }
        }

        /// <summary>
        /// Completes the buying of a ticket by calling the backend service
        /// </summary>
        /// <param name="model">The BuyTicketModel</param>
        /// <returns></returns>
        public async Task Buy(BuyTicketModel model)
        {
            BellaTicket ticket = null;
            var user = BellaUserHelper.Instance.Get();
            // Unix timestamp from the adjusted clock. It is recomputed on every attempt, so the
            // done and failed events carry the value from the last attempt.
            long purchaseCount = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.ToUnixTimestamp();
            BackendError possibleBackendError = null;
            var needToVerify = false;

            //the Activion method will fail in some rare edge cases, either by the counter being off or by the signature being wrong.
            //Retrying will resolve these issues. Do not retry if an exception is thrown, for example an exception is thrown if the user does not have enough money.
            var validCounter = true;
            var buyAttempted = false;

            try
            {
                OnBuyTicketBuyingEvent();

                int counterCorrections = 0;
                // The first pass always runs because buyAttempted is false. Later passes run only
                // while validCounter is false and counterCorrections is below 10. Example: ten
                // counter errors in a row leave counterCorrections at 10, end the loop with a null
                // ticket and no error recorded, and lead to the generic failure event.
                while ((counterCorrections < MaxCounterCorrections && validCounter == false) || buyAttempted == false)
                {
                    counterCorrections++; //this ensures that a loop won't go infinitely if an exception is thrown
                    purchaseCount = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.ToUnixTimestamp();
                    buyAttempted = true;
                    validCounter = true;
                    try
                    {
                        var response = await TicketOperations.BuyTicketAsync(user, model.CorrelationId).ConfigureAwait(false);
                        ticket = (BellaTicket)response;
                    }
                    catch (BackendErrorException bex)
                    {
                        // Only the counter or signature error is retried. Every other backend
                        // error leaves the loop and is handled by the outer catch.
                        if (bex.Error.ErrorCode == BackendErrorCode.INVALID_SIGNATURE_OR_COUNTER)
                        {
                            validCounter = false;
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
            catch (BackendErrorException bex)
            {
                // The backend error is kept for the failure event. PAYMENT_TIMED_OUT skips
                // verification, and every other backend code triggers it.
                possibleBackendError = bex.Error;
                if (bex.Error.ErrorCode == BackendErrorCode.PAYMENT_TIMED_OUT)
                {
                    //priority is not to add a ticket we do not know the status of
                    //a ticket is better to show in another state
                    needToVerify = false;
                }
                else
                {
                    needToVerify = true;
                }
            }
            catch (ServiceCallFailedException)
            {
                // A failed service call may have gone through on the backend, so the purchase is
                // checked with Verify.
                needToVerify = true;
            }
            catch (Exception ex)
            {
                // Exceptions that wrap a ServiceCallFailedException are not reported to analytics,
                // but both kinds go on to verification.
                var innerServiceCallFailedException = ex.InnerException as ServiceCallFailedException;
                if (innerServiceCallFailedException == null)
                {
                    AnalyticsHelper.Instance.SendException(typeof(BellaTicketHelper), "Failed to complete purchase for ticket", ex, true);
                }
                needToVerify = true;
            }

            if (needToVerify)
            {
                // Verification looks the purchase up by model.Reference, while the buy call used
                // model.CorrelationId.
                ticket = await Verify(user, model.Reference).ConfigureAwait(false);
            }

            if (ticket != null)
            {
                await SaveAsync(StorageManager.Instance, ticket).ConfigureAwait(false);
            }

            ((ISyncableHelper)TravelFundHelper.Instance).RequestSync();
            // The user and the tickets are asked to sync whether the purchase succeeded or not,
            // together with the travel fund request just before.
            BellaUserHelper.Instance.RequestSync();
            RequestSync();

            if (ticket != null)
            {
                // Any ticket, whether bought directly or found through verification, ends with the
                // done event, even after a recorded backend error.
                OnBuyTicketDoneEvent(new BuyTicketDoneEventArgs(ticket, purchaseCount));
            }
            else
            {
                // A recorded backend error is preferred over the generic message when reporting
                // the failure.
                if (possibleBackendError != null)
                {
                    OnBuyTicketFailedEvent(new BuyTicketFailedEventArgs(possibleBackendError, purchaseCount));
                }
                else
                {
                    OnBuyTicketFailedEvent(new BuyTicketFailedEventArgs(Strings.errorTicketPurchaseFailed, purchaseCount));
                }
            }
        }

        /// <summary>
        /// Makes up to MaxTryCount attempts. Each one raises the verifying event with the attempt
        /// number 1 to 3, waits one second, then asks the backend. Exceptions are swallowed, a null
        /// response leads to another try, and null is returned if all attempts fail.
        /// </summary>
        private async Task<BellaTicket> Verify(BellaUser user, string reference)
        {
            BellaTicket ticket = null;
            var tryCount = 0;
            while (ticket == null && tryCount < MaxTryCount)
            {
                tryCount++;
                OnBuyTicketVerifyingEvent(new BuyTicketVerifyingEventArgs(tryCount));

                try
                {
                    await Task.Delay(1000);
                    var response = await TicketOperations.VerifyTicketAsync(user, reference, await BearerRepository.Instance.GetBearerTokenForUserAsync(user.UserId)).ConfigureAwait(false);
                    ticket = (BellaTicket)response;
                }
                catch (ServiceCallFailedException)
                { }
                catch (Exception e)
                {
                    var innerServiceCallFailedException = e.InnerException as ServiceCallFailedException;
                    if (innerServiceCallFailedException == null)
                    {
                        AnalyticsHelper.Instance.SendException(typeof(BellaTicketHelper), "Failed to verify ticketpurchase", e, true);
                    }
                }
            }  
            return ticket;
        }

        /// <summary>
        /// The first model stored for a reference wins; later adds with the same reference are
        /// ignored.
        /// </summary>
        public void AddBuyTicketModel(string reference, BuyTicketModel model)
        {
            if (!_buyTicketModels.ContainsKey(reference))
                _buyTicketModels.Add(reference, model);
        }

        /// <summary>
        /// Send a request to sync hospital tickets for the given social security number.
        /// </summary>
        /// <param name="SSN"></param>
        /// <returns></returns>
        public async Task SyncTicketsForHospital(string SSN)
        {
            // Works without a user through an anonymous bearer token. The id is upper-cased before
            // the request.
            var bellaTicketRepository = StorageManager.Instance.BellaTicketsV2;
            SSN = SSN.ToUpper();
            try
            {
                string anonBearerToken = await BearerRepository.Instance.GetAnonymousBearerTokenAsync().ConfigureAwait(false);
                var tickets = await VoucherOperations.GetHospitalTicketsAsync(SSN, anonBearerToken).ConfigureAwait(false);

                var bellaTickets = tickets.Select(t => (BellaTicket)t); 
                foreach(var bellaTicket in bellaTickets)
                {
                    await bellaTicketRepository.SaveAsync(bellaTicket).ConfigureAwait(false);
                    await SetAuxiliaryInfoOnTicket(bellaTicket).ConfigureAwait(false);

                    // Each returned ticket is saved, gets its bearer flag and is appended to the
                    // cache.
                    _cachedBellaTickets.Add(bellaTicket);
                }

                // A hospital lookup also marks the general sync as done and stamps _lastSync
                // through UpdateSyncState.
                SyncRequired = false;
                UpdateSyncState(SyncState.Succeded);
                ContentUpdatedEventHandler.Invoke(this, new EventArgs());
                // The done event carries the id of the first ticket, or 0 when the lookup returned
                // none.
                var ticketId = bellaTickets.FirstOrDefault()?.Id ?? 0;
                SyncVoucherOrHospitalTicketsDoneEventHandler.Invoke(this, new SyncVoucherOrHospitalTicketsDoneEventArgs(ticketId));
            }
            catch (BackendErrorException bex)
            {
                // The true flag marks a hospital failure, while SyncTicketsForVoucher passes
                // false. In both failure paths no state or cache is changed.
                SyncVoucherTicketsFailedEventHandler.Invoke(this, new SyncVoucherTicketsFailedEventArgs(bex.Error, true));
            }
            catch(Exception)
            {
                SyncVoucherTicketsFailedEventHandler.Invoke(this, new SyncVoucherTicketsFailedEventArgs(Strings.errorUnknown, true));
            }
        }
        

        /// <summary>
        /// Send a request to sync tickets bought with a voucher code.
        /// </summary>
        /// <param name="voucherCode"></param>
        /// <returns></returns>
        public async Task SyncTicketsForVoucher(string voucherCode)
        {
            // A null or blank code returns silently, raising no events.
            if (string.IsNullOrWhiteSpace(voucherCode)) return;
            voucherCode = voucherCode.ToUpper();
            var bellaTicketRepository = StorageManager.Instance.BellaTicketsV2;
            try
            {
                Bob.DTO.Ticket.TicketV2 ticket;
                // A user-bound request is made only when a user exists and the code is not
                // medical. Medical vouchers and visitors without a user use the anonymous token.
                if (BellaUserHelper.Instance.Exists() && !IsMedicalVoucher(voucherCode))
                {
                    var user = BellaUserHelper.Instance.Get();
                    ticket = await VoucherOperations.GetVoucherTicketsForUserAsync(user, voucherCode, await BearerRepository.Instance.GetBearerTokenForUserAsync(user.UserId)).ConfigureAwait(false);
                }
                else
                {
                    string anonBearerToken = await BearerRepository.Instance.GetAnonymousBearerTokenAsync().ConfigureAwait(false);
                    ticket = await VoucherOperations.GetVoucherTicketsAsync(voucherCode, anonBearerToken).ConfigureAwait(false);
                }

                var bellaTicket = (BellaTicket)ticket;

                await bellaTicketRepository.SaveAsync(bellaTicket).ConfigureAwait(false);
                await SetAuxiliaryInfoOnTicket(bellaTicket).ConfigureAwait(false);

                _cachedBellaTickets.Add(bellaTicket);

                SyncRequired = false;
                UpdateSyncState(SyncState.Succeded);
                ContentUpdatedEventHandler.Invoke(this, new EventArgs());
                // The done event carries the ticket id, or 0 when the converted ticket is null.
                var ticketId = bellaTicket?.Id ?? 0;
                SyncVoucherOrHospitalTicketsDoneEventHandler.Invoke(this, new SyncVoucherOrHospitalTicketsDoneEventArgs(ticketId));
            }
            catch (BackendErrorException bex)
            {
                SyncVoucherTicketsFailedEventHandler.Invoke(this, new SyncVoucherTicketsFailedEventArgs(bex.Error, false));
            }
            catch (Exception)
            {
                SyncVoucherTicketsFailedEventHandler.Invoke(this, new SyncVoucherTicketsFailedEventArgs(Strings.errorUnknown, false));
            }

        }

        /// <summary>
        /// Plain StartsWith against the configured prefix, which is case-sensitive;
        /// SyncTicketsForVoucher upper-cases the code before calling this.
        /// </summary>
        public static bool IsMedicalVoucher(string voucherCode)
        {
            return voucherCode.StartsWith(Constants.Instance.MedicalPrefix);
        }

        /// <summary>
        /// Saves all transactions as a pdf.
        /// </summary>
        public static async Task SaveTransactions(BellaTicket ticket = null)
        {
            // Requires a verified user, otherwise GeneralErrorException is thrown. A null ticket
            // downloads every transaction, and a given ticket downloads only its own.
            BellaUser user = BellaUserHelper.Instance.Get();

            if (!user.IsVerified())
                throw new GeneralErrorException(Error.NoUserRegistered);

            byte[] bytes;
            string transactionsFileName;
            if (ticket == null)
            {
                bytes = await TicketOperations.DownloadTransactionsAsync(user);
                transactionsFileName = Strings.TransactionhistorycardSaveAllTransactionsAsFilename;
            }
            else
            {
                bytes = await TicketOperations.DownloadTransactionAsync(user, ticket);
                transactionsFileName = Strings.TransactionhistorycardSaveSingleTransactionAsFilename;
            }

            // A null download ends silently, without writing or sharing a file.
            if (bytes == null) return;

            // The format uses only hyphens and underscores, so the time part has no colons.
            var currentTimeString = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.ToString("yyyy-MM-dd_HH-mm-ss");

            var companyName = Strings.TransactionhistorycardSaveSingleTransactionCompanyName;
            if (string.IsNullOrWhiteSpace(companyName))
                companyName = ""; //remove null or empty so that we don't get two underscores in a row within the filename
            else
                companyName += "_";

            // With a company name C and file name F the result is "C_F_<time>.pdf"; without one it
            // is "F_<time>.pdf".
            var fn = $"{companyName}{transactionsFileName}_{currentTimeString}.pdf";
            // The file goes to the app cache directory and is then handed to the system share
            // sheet.
            var file = System.IO.Path.Combine(FileSystem.CacheDirectory, fn);

            // An existing file with the same name is overwritten, so two saves within the same
            // second share one file.
            System.IO.File.WriteAllBytes(file, bytes);

            await Share.RequestAsync(new ShareFileRequest
            {
                Title = transactionsFileName,
                File = new ShareFile(file)
            });
        }

        public string GetTicketActivationTitle(BuyTicketModel model)
        {
            // The choice depends only on ActivateNow, not on ActivationType.
            return model.ActivateNow ? Strings.activateTicketNowTitle : Strings.activeTicketLaterTitle;
        }

        public async Task<IList<SentTicket>> GetTicketActivationDescription()
        {
            // Reads every stored sent ticket, newest first, without the 30-day trim used for the
            // cached list.
            var sentTickets = await StorageManager.Instance.SentTicketRepository.AllAsync().ConfigureAwait(false);
            return sentTickets.OrderByDescending(x => x.TicketSentTime).ToList();
        }

        /// <summary>
        /// Checks run in priority order. A ticket that is blacklisted or whose bearer is inactive
        /// is Blacklisted whatever else holds. One with two activations, not active and also
        /// scheduled is MultipleActivation, because that check comes before Scheduled.
        /// </summary>
        public static TicketStatus GetTicketType(BellaTicket t)
        {
            if (t.IsBlacklisted || !t.IsBearerActiveForTicket) return TicketStatus.Blacklisted;
            if (t.NumberOfActivations > 1 && !t.ActivationIsActive) return TicketStatus.MultipleActivation;
            if (t.IsScheduled) return TicketStatus.Scheduled;
            return t.IsUnactivatedSingleActivationTicket ? TicketStatus.Inactive : TicketStatus.Active;
        }

        /// <summary>
        /// Falls back to the stored user when the helper has none in memory. Returns null when
        /// there is no user or the user is not verified.
        /// </summary>
        private async Task<int?> GetVerifiedUserIdLocal()
        {
            var user = BellaUserHelper.Instance.Get();
            if (user == null)
            {
                user = await BellaUserHelper.Instance.GetFromStorageAsync().ConfigureAwait(false);
            }

            int? userId = null;
            if (user != null && user.IsVerified())
            {
                userId = user.UserIdInt;
            }

            return userId;
        }

        /// <summary>
        /// IsBearerActiveForTicket is recomputed against the current verified user and drives the
        /// Blacklisted status in GetTicketType.
        /// </summary>
        private async Task SetAuxiliaryInfoOnTicket(BellaTicket ticket)
        {
            int? userId = await GetVerifiedUserIdLocal().ConfigureAwait(false);
            string userIdString = userId?.ToString();

            ticket.IsBearerActiveForTicket = await BearerService.VerifyTokenExists(userIdString, ticket.BearerToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the same list it was given, with every ticket's bearer flag updated one by one.
        /// </summary>
        private async Task<IList<BellaTicket>> SetAuxiliaryInfoOnTickets(IList<BellaTicket> tickets)
        {
            int? userId = await GetVerifiedUserIdLocal().ConfigureAwait(false);
            var userIdString = userId?.ToString();

            foreach (BellaTicket ticket in tickets)
            {
                ticket.IsBearerActiveForTicket = await BearerService.VerifyTokenExists(userIdString, ticket.BearerToken).ConfigureAwait(false);
            }

            return tickets;
        }

        public void OnBuyTicketDoneEvent(BuyTicketDoneEventArgs buyTicketDoneEvent)
        {
            BuyTicketDoneEventHandler?.Invoke(this, buyTicketDoneEvent);
        }

        public void OnBuyTicketBuyingEvent()
        {
            // Raised with null event args, like the CompleteSwishPurchase event.
            BuyTicketBuyingEventHandler?.Invoke(this, null);
        }

        public void OnBuyTicketVerifyingEvent(BuyTicketVerifyingEventArgs buyTicketVerifyingEvent)
        {
            BuyTicketVerifyingEventHandler?.Invoke(this, buyTicketVerifyingEvent);
        }

        public void OnBuyTicketFailedEvent(BuyTicketFailedEventArgs buyTicketFailedEvent)
        {
            BuyTicketFailedEventHandler?.Invoke(this, buyTicketFailedEvent);
        }

        /// <summary>
        /// Subscribed in the constructor: a ticket sync notification becomes an ordinary sync
        /// request.
        /// </summary>
        private void OnTicketsRequireSync(object sender, EventArgs e)
        {
            RequestSync();
        }

        public string GetTicketActivationMessage(BuyTicketModel model)
        {
            var value = string.Empty;

            // ActivateNow takes precedence over ActivationType and always gives the immediate
            // message.
            if (model.ActivateNow)
            {
                value = Strings.immediateTicketActivationMessage;
            }
            else
            {
                switch (model.ActivationType)
                {
                    case ActivationType.Now:
                        value = Strings.immediateTicketActivationMessage;
                        break;
                    case ActivationType.Later:
                        // Later uses the model's own ActivateLater text as the message.
                        value = model.ActivateLater;
                        break;
                    case ActivationType.Scheduled:
                        // Scheduled formats StartOfValidity as a local short date into the delayed
                        // message; it reads .Value, so the date must be set.
                        value = string.Format(Strings.delayedTicketActivationMessage, model.StartOfValidity.Value.ToLocalShortDateFormat());
                        break;
                    default:
                        // An unknown activation type is reported to analytics, and the method
                        // returns an empty string.
                        AnalyticsHelper.Instance.SendException(typeof(BellaTicketHelper), $"Did not find Enum for ActivationType", new EnumParseException());
                        break;
                }
            }

            return value;
        }
    }

}
