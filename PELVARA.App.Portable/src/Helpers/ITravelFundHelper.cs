/*
 * Declares the travel fund contract: a nullable balance refreshed by SyncTravelFundAsync, a fill
 * flow started with a string and completed with a reference, FillTravelFundModel entries added per
 * reference, and start, failed and done events, the last carrying an int.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Portable.Helpers;

public interface ITravelFundHelper : ISyncableHelper, IObservableContentHelper
{
    TravelFundBalance? TravelFundBalance { get; }

    Task<bool> SyncTravelFundAsync(bool needSync = false);

    FillTravelFundModel? GetFillTravelFundModel();

    Task<bool> FillTravelFund(string model);

    Task CompleteSwishPurchase(string reference);

    void AddFillTravelFundModel(string reference, FillTravelFundModel model);

    Task CreateTicketTravelfundPayment(BuyTicketModel model);

    event EventHandler FillTravelFundStartEventHandler;
    event EventHandler FillTravelFundFailedEventHandler;
    event EventHandler<int> FillTravelFundDoneEventHandler;

    void Wipe();
}
