using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// Singleton holding the user's travel-fund balance (synced from the backend), the top-ups
/// waiting for their payment, and ticket payments from the fund.
/// </summary>
public class TravelFundHelper : ITravelFundHelper
{
    private static TravelFundHelper _instance;
    public static TravelFundHelper Instance
    {
        get { return _instance ?? (_instance = new TravelFundHelper()); }
    }

    /// <summary>
    /// Top-ups waiting for payment completion, keyed by payment reference; each is consumed by
    /// CompleteSwishPurchase.
    /// </summary>
    private readonly Dictionary<string, FillTravelFundModel> _fillTravelFundModels = new();
    private FillTravelFundModel? _lastFillTravelFundModel;

    /// <summary>The balance; 0 until synced and without a verified user (the screens show it as text).</summary>
    public TravelFundBalance? TravelFundBalance { get; private set; } = new(0);

    public SyncState CurrentSyncState { get; private set; }

    public bool SyncRequired { get; private set; }

    public event EventHandler<SyncStateEventArgs> SyncStateUpdatedEventHandler = delegate { };
    public event EventHandler<SyncRequestedEventArgs> SyncRequestedEventHandler = delegate { };
    public event EventHandler ContentUpdatedEventHandler = delegate { };
    public event EventHandler FillTravelFundStartEventHandler = delegate { };
    public event EventHandler FillTravelFundFailedEventHandler = delegate { };
    public event EventHandler<int> FillTravelFundDoneEventHandler = delegate { };

    private TravelFundHelper()
    {
        SyncRequired = true;
        CurrentSyncState = SyncState.Succeeded;
        NotificationHelper.Instance.TravelFundSyncEventHandler += (_, _) => RequestSync();
    }

    public void RequestSync(bool forceSync = false)
    {
        SyncRequired = true;
        SyncRequestedEventHandler?.Invoke(this, new SyncRequestedEventArgs(forceSync));
    }

    public bool IsResyncNeeded()
    {
        return SyncRequired || TravelFundBalance == null;
    }

    private void UpdateSyncState(SyncState syncState)
    {
        CurrentSyncState = syncState;
        SyncStateUpdatedEventHandler?.Invoke(this, new SyncStateEventArgs(syncState));
    }

    /// <summary>
    /// Reads the balance of the logged-in user; without one there is no balance. Returns true
    /// while a sync is still required (failed).
    /// </summary>
    public async Task<bool> SyncTravelFundAsync(bool needSync = false)
    {
        if (CurrentSyncState == SyncState.Syncing) return false;
        if (!SyncRequired && !needSync) return SyncRequired;

        try
        {
            UpdateSyncState(SyncState.Syncing);
            var user = await BellaUserHelper.Instance.GetUserAsync(true).ConfigureAwait(false);
            var balance = new TravelFundBalance(0);
            if (user.IsVerified())
            {
                var travelFund = await BellaUserOperations.GetTravelFundAsync(user!).ConfigureAwait(false);
                balance = new TravelFundBalance(travelFund.Balance);
            }

            TravelFundBalance = balance;
            SyncRequired = false;
            UpdateSyncState(SyncState.Succeeded);
            ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception e)
        {
            if (e is not ServiceCallFailedException && e is not BackendErrorException)
                AnalyticsHelper.Instance.SendException(typeof(TravelFundHelper), "Failed to sync travel fund", e, false, nameof(SyncTravelFundAsync));
            SyncRequired = true;
            UpdateSyncState(SyncState.Failed);
        }

        return SyncRequired;
    }

    public void AddFillTravelFundModel(string reference, FillTravelFundModel model)
    {
        _fillTravelFundModels[reference] = model;
        _lastFillTravelFundModel = model;
    }

    /// <summary>
    /// The top-up added last, while its payment is pending.
    /// </summary>
    public FillTravelFundModel? GetFillTravelFundModel()
    {
        return _lastFillTravelFundModel;
    }

    /// <summary>
    /// Called when the payment app returns: fills the fund from the payment of the top-up with
    /// that reference. An unknown reference does nothing.
    /// </summary>
    public async Task CompleteSwishPurchase(string reference)
    {
        if (!_fillTravelFundModels.Remove(reference, out var model)) return;
        if (ReferenceEquals(model, _lastFillTravelFundModel)) _lastFillTravelFundModel = null;

        await FillTravelFund(model.CorrelationId).ConfigureAwait(false);
    }

    /// <summary>
    /// Fills the fund from the completed payment with this correlation id, then syncs the balance.
    /// Done carries the amount filled; Failed is raised on any error.
    /// </summary>
    public async Task<bool> FillTravelFund(string correlationId)
    {
        FillTravelFundStartEventHandler?.Invoke(this, EventArgs.Empty);
        try
        {
            var user = BellaUserHelper.Instance.Get() ?? throw new GeneralErrorException(Error.NoUserRegistered);
            var before = TravelFundBalance?.Balance ?? 0;
            await PaymentOperations.FillTravelFundAsync(user, correlationId).ConfigureAwait(false);
            await SyncTravelFundAsync(true).ConfigureAwait(false);
            // The done handler shows the amount filled (MainActivity's fillAmount), in whole currency units.
            FillTravelFundDoneEventHandler?.Invoke(this, ((TravelFundBalance?.Balance ?? 0) - before) / 100);
            return true;
        }
        catch (Exception e)
        {
            if (e is not ServiceCallFailedException && e is not BackendErrorException)
                AnalyticsHelper.Instance.SendException(typeof(TravelFundHelper), "Failed to fill travel fund", e, false, nameof(FillTravelFund));
            FillTravelFundFailedEventHandler?.Invoke(this, EventArgs.Empty);
            return false;
        }
    }

    /// <summary>
    /// Pays the ticket of the model from the travel fund, then completes the purchase.
    /// </summary>
    public async Task CreateTicketTravelfundPayment(BuyTicketModel model)
    {
        var user = BellaUserHelper.Instance.Get() ?? throw new GeneralErrorException(Error.NoUserRegistered);
        if (string.IsNullOrEmpty(model.Reference))
            model.Reference = Guid.NewGuid().ToString();

        var response = await PaymentOperations.TravelfundCreatePaymentRequestAsync(user, model.TotalPrice, model.OffersIds,
            model.StartOfValidity, model.Reference, model.ActivateNow).ConfigureAwait(false);
        model.CorrelationId = response.CorrelationId;

        await BellaTicketHelper.Instance.Buy(model).ConfigureAwait(false);
    }

    /// <summary>
    /// Forgets the balance and pending top-ups (logout).
    /// </summary>
    public void Wipe()
    {
        TravelFundBalance = new TravelFundBalance(0);
        _fillTravelFundModels.Clear();
        _lastFillTravelFundModel = null;
        SyncRequired = true;
        ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);
    }
}
