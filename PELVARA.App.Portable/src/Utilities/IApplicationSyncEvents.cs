/*
 * Declares RegisterSyncEvents plus sync handlers in the (object sender, args) shape, so each
 * method can be attached directly to a matching event. Five handlers take SyncRequestedEventArgs,
 * one each for service information, travel fund, tickets, favorites and user status; six take
 * SyncStateEventArgs, covering those same areas plus traffic types, which has no requested
 * handler.
 */
using PELVARA.App.Portable.CustomEventArgs;

namespace PELVARA.App.Portable.Utilities;

public interface IApplicationSyncEvents
{
    void RegisterSyncEvents();

    void OnServiceInformationSyncRequested(object sender, SyncRequestedEventArgs eventArgs);
    void OnTravelFundSyncRequested(object sender, SyncRequestedEventArgs eventArgs);
    void OnTicketSyncRequested(object sender, SyncRequestedEventArgs eventArgs);
    void OnFavoriteSyncRequested(object sender, SyncRequestedEventArgs eventArgs);
    void OnUserStatusSyncRequested(object sender, SyncRequestedEventArgs eventargs);

    void OnServiceInformationSyncStateUpdated(object sender, SyncStateEventArgs eventArgs);
    void OnTravelFundSyncStateUpdated(object sender, SyncStateEventArgs eventArgs);
    void OnTicketSyncStateUpdated(object sender, SyncStateEventArgs eventArgs);
    void OnFavoriteSyncStateUpdated(object sender, SyncStateEventArgs eventArgs);
    void OnUserStatusSyncStateUpdated(object sender, SyncStateEventArgs eventArgs);
    void OnTrafficTypeSyncStateUpdated(object sender, SyncStateEventArgs eventArgs);
}
