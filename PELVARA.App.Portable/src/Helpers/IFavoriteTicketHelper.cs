/*
 * Declares storage and lookup of favorite tickets keyed by int id, mapping of a ticket to its
 * buyable product category and of zone ids to zone presentations. The check-or-create method takes
 * a purchase model and traffic type ids and may return null.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Models;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Helpers;

public interface IFavoriteTicketHelper
{
    Task<int> StoreAsync(FavoriteTicket favoriteTicket);
    Task DeleteAsync(int id);
    Task<List<FavoriteTicket>> GetAllFavoriteTicketsAsync(bool forceSync = false);
    Task<FavoriteTicket?> GetFavoriteTicketAsync(int id);
    Task<BuyableProductCategory> GetBuyableProductCategoryForFavoriteTicketAsync(FavoriteTicket favoriteTicket);
    Task<IList<ZonePresentationV2>> GetZonePresentationsAsync(IList<int> zoneIds);
    Task<SaveFavoriteTicketModel?> CheckForExistingElseReturnNewSavedTicketAsync(BuyTicketModel model, IList<int> trafficTypeIds) ;
}
