using PELVARA.Api.DTO.Error;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO.CreditCard;
using CustomerCreditCard = PELVARA.App.Portable.Business.Entities.CustomerCreditCard;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// Singleton holding the device's user: kept in storage (one row) and in memory, synced from the
/// backend, registered and verified, its e-mail and credit card changed, and wiped on logout.
/// </summary>
public class BellaUserHelper : ISyncableHelper, IObservableContentHelper
{
    private static BellaUserHelper _instance;
    public static BellaUserHelper Instance
    {
        get { return _instance ?? (_instance = new BellaUserHelper()); }
    }

    private BellaUser? _cachedUser;
    private bool _loadedFromStorage;

    /// <summary>
    /// The user id given by a registration that is not verified yet.
    /// </summary>
    private int? _nonVerifiedUserId;

    public SyncState CurrentSyncState { get; private set; }

    public bool SyncRequired { get; private set; }

    public event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler = delegate { };
    public event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler = delegate { };
    public event EventHandler ContentUpdatedEventHandler = delegate { };
    public event EventHandler<UserDataWipedUserNotificationEventArgs> UserDataWipedUserNotification = delegate { };

    private BellaUserHelper()
    {
        SyncRequired = true;
        // Starts as Succeeded so the first sync is not turned away by the Syncing guard.
        CurrentSyncState = SyncState.Succeeded;
        NotificationHelper.Instance.UserSyncEventHandler += (_, _) => RequestSync();
    }

    public void RequestSync(bool forceSync = false)
    {
        SyncRequired = true;
        SyncRequestedEventHandler?.Invoke(this, new SyncRequestedEventArgs(forceSync));
    }

    public bool IsResyncNeeded()
    {
        return SyncRequired;
    }

    private void UpdateSyncState(SyncState syncState)
    {
        CurrentSyncState = syncState;
        SyncStateUpdatedEventHandler?.Invoke(this, new SyncStateEventArgs(syncState));
    }

    /// <summary>
    /// The user held in memory; storage is read once, on the first call.
    /// </summary>
    public BellaUser? Get()
    {
        if (!_loadedFromStorage)
            GetFromStorageAsync().GetAwaiter().GetResult();
        return _cachedUser;
    }

    public bool Exists()
    {
        return Get() != null;
    }

    public async Task<bool> ExistsAsync()
    {
        return await GetFromStorageAsync().ConfigureAwait(false) != null;
    }

    public async Task<BellaUser?> GetFromStorageAsync()
    {
        var user = (await StorageManager.Instance.Users.AllAsync().ConfigureAwait(false)).FirstOrDefault();
        _cachedUser = user;
        _loadedFromStorage = true;
        return user;
    }

    /// <summary>
    /// With useCachedVersion the user in memory (or storage); without it the user is first synced
    /// from the backend.
    /// </summary>
    public async Task<BellaUser?> GetUserAsync(bool useCachedVersion = true)
    {
        if (!useCachedVersion)
        {
            await SyncUserAsync(true).ConfigureAwait(false);
        }
        return _loadedFromStorage ? _cachedUser : await GetFromStorageAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Stores the user as the device's only user and keeps it in memory.
    /// </summary>
    public async Task SaveAsync(BellaUser user)
    {
        await StorageManager.Instance.Users.SyncAsync(new[] { user }).ConfigureAwait(false);
        _cachedUser = user;
        _loadedFromStorage = true;
    }

    /// <summary>
    /// Saves the user and tells the listeners; requestSync also asks for a sync from the backend.
    /// </summary>
    public async Task SaveAndSendUpdateEventAsync(BellaUser user, bool requestSync)
    {
        await SaveAsync(user).ConfigureAwait(false);
        ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);
        if (requestSync)
            RequestSync();
    }

    /// <summary>
    /// Reads the verified user from the backend and stores what changed. A backend answer that
    /// the user's credentials are no longer valid logs the user out. Returns true while a sync is
    /// still required (failed), as the other helpers do.
    /// </summary>
    public async Task<bool> SyncUserAsync(bool forceSync = false)
    {
        if (CurrentSyncState == SyncState.Syncing) return false;
        if (!SyncRequired && !forceSync) return SyncRequired;

        try
        {
            UpdateSyncState(SyncState.Syncing);
            var user = await GetFromStorageAsync().ConfigureAwait(false);
            if (user.IsVerified())
            {
                var response = await BellaUserOperations.GetUserAsync(user!.UserIdInt, user.Secret).ConfigureAwait(false);
                var changed = user.Email != response.Email || user.PhoneNumber != response.PhoneNumber
                    || user.AutoReceipt != response.AutoReceipt || user.HasCreditCard != response.HasCreditCard;
                user.Email = response.Email;
                user.PhoneNumber = response.PhoneNumber;
                user.AutoReceipt = response.AutoReceipt;
                user.HasCreditCard = response.HasCreditCard;
                await SaveAsync(user).ConfigureAwait(false);
                if (changed)
                    ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);
            }

            SyncRequired = false;
            UpdateSyncState(SyncState.Succeeded);
        }
        catch (BackendErrorException bex) when (IsUserRejected(bex.Error.ErrorCode))
        {
            await AuthenticationHelper.GetAuthenticationService().Logout(true, bex.Error.ErrorCode).ConfigureAwait(false);
            SyncRequired = false;
            UpdateSyncState(SyncState.Succeeded);
        }
        catch (Exception e)
        {
            if (e is not ServiceCallFailedException && e is not BackendErrorException)
                AnalyticsHelper.Instance.SendException(typeof(BellaUserHelper), "Failed to sync user", e, false, nameof(SyncUserAsync));
            SyncRequired = true;
            UpdateSyncState(SyncState.Failed);
        }

        return SyncRequired;
    }

    /// <summary>
    /// Codes with which the backend turns the stored user away: the device must log out.
    /// </summary>
    public static bool IsUserRejected(BackendErrorCode code)
    {
        return code == BackendErrorCode.USER_AUTHENTICATION_FAILED
            || code == BackendErrorCode.INVALID_USER_SECRET
            || code == BackendErrorCode.UserBlacklisted
            || code == BackendErrorCode.UserBlacklistedOrDeactivated;
    }

    /// <summary>
    /// Registers the phone number and e-mail of a new user; the backend sends an SMS code that
    /// VerifyUserAsync takes. True when the backend accepted the registration.
    /// </summary>
    public async Task<bool> RegisterUserAsync(BellaUser user)
    {
        var response = await BellaUserOperations.RegisterAsync(user.PhoneNumber, user.Email, user.AutoReceipt).ConfigureAwait(false);
        if (!response.Result) return false;

        _nonVerifiedUserId = response.UserId;
        return true;
    }

    /// <summary>
    /// Verifies the SMS code of the pending registration with a bearer for the new user, then stores
    /// the verified user and logs in. A rejected code throws BellaUserRegisterException.
    /// </summary>
    public async Task<bool> VerifyUserAsync(string code)
    {
        if (!_nonVerifiedUserId.HasValue) throw new NonVerifiedUserMissingException();

        var bearer = await BearerService.GetOrSaveNewBearerForUser(_nonVerifiedUserId.Value.ToString()).ConfigureAwait(false);
        var response = await BellaUserOperations.VerifyAsync(_nonVerifiedUserId.Value, code, bearer.Token).ConfigureAwait(false);
        if (!response.Result)
            throw new BellaUserRegisterException(response.RegisterNewAppBearerIntervalHours);

        await SaveAndSendUpdateEventAsync((BellaUser)response, false).ConfigureAwait(false);
        _nonVerifiedUserId = null;
        AnalyticsHelper.Instance.SendEvent(AnalyticsBuilder.Events.RegisterUser());
        await AuthenticationHelper.GetAuthenticationService().OnLogin(typeof(BellaUserHelper)).ConfigureAwait(false);
        return true;
    }

    /// <summary>
    /// Changes the user's e-mail and receipt choice on the backend, then stores them.
    /// </summary>
    public async Task ChangeEmailAsync(string email, bool autoReceipt)
    {
        var user = Get() ?? throw new GeneralErrorException(Error.NoUserRegistered);
        user.Email = email;
        user.AutoReceipt = autoReceipt;

        await BellaUserOperations.UpdateUsersEmailAndAutoReceiptAsync(user).ConfigureAwait(false);
        await SaveAndSendUpdateEventAsync(user, false).ConfigureAwait(false);
    }

    /// <summary>
    /// Starts a card registration and returns the card page's URL; the correlation id is kept on
    /// the user for ConfirmRegisterCreditCard.
    /// </summary>
    public async Task<string> BeginRegisterCreditCard()
    {
        var user = Get() ?? throw new GeneralErrorException(Error.NoUserRegistered);
        var response = await PaymentOperations.GetCCRegUrlAsync(user, new CreditCardRegRequest
        {
            CultureInfoTwoLetterLanguageString = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName
        }).ConfigureAwait(false);

        if (response.Status != CreditCardStatus.Ok || string.IsNullOrEmpty(response.Url))
            throw new GeneralErrorException(Error.StartCreditCardRegistrationFailed);

        user.CorrIDForCard = response.CorrelationId;
        await SaveAsync(user).ConfigureAwait(false);
        return response.Url;
    }

    /// <summary>
    /// Asks the backend whether the card registration begun last went through.
    /// </summary>
    public async Task<bool> ConfirmRegisterCreditCard()
    {
        var user = Get();
        if (user == null || string.IsNullOrEmpty(user.CorrIDForCard)) return false;

        var response = await PaymentOperations.ConfirmCCRegAsync(user, new CreditCardConfirmRequestV2
        {
            CorrelationId = user.CorrIDForCard
        }).ConfigureAwait(false);

        return response.Status == CreditCardStatus.Ok;
    }

    /// <summary>
    /// Removes the user's card on the backend; on success the user no longer has one.
    /// </summary>
    public async Task<bool> CancelCreditCard()
    {
        var user = Get() ?? throw new GeneralErrorException(Error.NoUserRegistered);
        var response = await PaymentOperations.CancelCreditcardAsync(user, new CreditCardCancelationRequest
        {
            UserId = user.UserIdInt
        }).ConfigureAwait(false);

        if (response.Status != CreditCardStatus.Ok) return false;

        user.HasCreditCard = false;
        user.CorrIDForCard = null;
        await SaveAndSendUpdateEventAsync(user, false).ConfigureAwait(false);
        return true;
    }

    /// <summary>
    /// The user's stored cards as the backend lists them.
    /// </summary>
    public async Task<IList<CustomerCreditCard>> GetAllCCsAsync(BellaUser? user)
    {
        if (!user.IsVerified()) return new List<CustomerCreditCard>();
        var cards = await PaymentOperations.GetCreditCardsAsync(user!).ConfigureAwait(false);
        return cards.Select(card => (CustomerCreditCard)card).ToList();
    }

    /// <summary>
    /// Removes the user, the user's tickets and travel fund from the device; the user's bearer
    /// stays, so the user's tickets are usable again after a new login. triggerUserNotification
    /// tells the screens (UserDataWipedUserNotification) with the reason.
    /// </summary>
    public async Task WipeUserData(bool triggerUserNotification = false, ErrorCode? reason = null)
    {
        var user = Get();
        var userId = user?.UserId;

        await StorageManager.Instance.Users.DeleteAllAsync().ConfigureAwait(false);
        _cachedUser = null;
        _loadedFromStorage = true;
        _nonVerifiedUserId = null;

        await BellaTicketHelper.Instance.Wipe(StorageManager.Instance).ConfigureAwait(false);
        TravelFundHelper.Instance.Wipe();

        var args = new UserDataWipedUserNotificationEventArgs(userId, reason ?? ErrorCode.NoUserRegistered);
        EventHandlerService.OnUserDataWiped(this, args);

        AnalyticsHelper.Instance.SendEvent(AnalyticsBuilder.Events.WipeUser());
        ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);
        if (triggerUserNotification)
            UserDataWipedUserNotification?.Invoke(this, args);

        await AnalyticsHelper.Instance.SetMetaForAppCenter().ConfigureAwait(false);
    }
}
