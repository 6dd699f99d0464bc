using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Singleton for the favourite tickets kept in the database: saving and deleting them,
    /// finding the saved one that matches a choice on the buy card, and fetching what buying one
    /// again needs from the backend. The list columns of <see cref="FavoriteTicket"/> are stored as
    /// their JSON columns.
    /// </summary>
    public class FavoriteTicketHelper : IFavoriteTicketHelper
    {
        private static FavoriteTicketHelper _instance;
        public static FavoriteTicketHelper Instance
        {
            get { return _instance ?? (_instance = new FavoriteTicketHelper()); }
        }

        private List<FavoriteTicket> _cachedFavoriteTickets;

        private FavoriteTicketHelper()
        {
        }

        /// <summary>
        /// Saves the ticket (a new one when its Id is 0) and returns its Id.
        /// </summary>
        public async Task<int> StoreAsync(FavoriteTicket favoriteTicket)
        {
            WriteJson(favoriteTicket);
            var id = await StorageManager.Instance.FavoriteTickets.SaveAsync(favoriteTicket).ConfigureAwait(false);
            favoriteTicket.Id = id;
            _cachedFavoriteTickets = null;
            return id;
        }

        public async Task DeleteAsync(int id)
        {
            await StorageManager.Instance.FavoriteTickets.DeleteAsync(t => t.Id == id).ConfigureAwait(false);
            _cachedFavoriteTickets = null;
        }

        /// <summary>
        /// All saved favourite tickets; read from the database on first use, after a change, or
        /// when forced.
        /// </summary>
        public async Task<List<FavoriteTicket>> GetAllFavoriteTicketsAsync(bool forceSync = false)
        {
            if (_cachedFavoriteTickets == null || forceSync)
            {
                var stored = await StorageManager.Instance.FavoriteTickets.AllAsync().ConfigureAwait(false);
                stored.ForEach(ReadJson);
                _cachedFavoriteTickets = stored;
            }
            return _cachedFavoriteTickets.ToList();
        }

        public async Task<FavoriteTicket?> GetFavoriteTicketAsync(int id)
        {
            return (await GetAllFavoriteTicketsAsync().ConfigureAwait(false)).FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// The product category the ticket was saved with, as the backend sells it now for the
        /// ticket's traffic types and zones.
        /// </summary>
        public async Task<BuyableProductCategory> GetBuyableProductCategoryForFavoriteTicketAsync(FavoriteTicket favoriteTicket)
        {
            var categories = await ProductOperations.GetBuyableProductCategoriesAsync(favoriteTicket.TrafficTypeIds, favoriteTicket.ZoneIds).ConfigureAwait(false);
            var category = categories.FirstOrDefault(c => c.ProductCategory.Id == favoriteTicket.ProductCategoryId);
            if (category == null)
                throw new NoMatchingBuyableProductCategoryFoundException($"No buyable product category {favoriteTicket.ProductCategoryId} for favourite ticket {favoriteTicket.Id}");
            return category;
        }

        public Task<IList<ZonePresentationV2>> GetZonePresentationsAsync(IList<int> zoneIds)
        {
            return ProductOperations.GetZonePresentationsAsync(zoneIds);
        }

        /// <summary>
        /// The choice on the buy card as a favourite: with the Id and name of the saved favourite
        /// ticket that has the same choice, else new (Id 0, named after the category).
        /// </summary>
        public async Task<SaveFavoriteTicketModel?> CheckForExistingElseReturnNewSavedTicketAsync(BuyTicketModel model, IList<int> trafficTypeIds)
        {
            var saveModel = SaveFavoriteTicketModel.FromBuyTicketModel(model, trafficTypeIds);
            var candidate = saveModel.ToEntity();
            var existing = (await GetAllFavoriteTicketsAsync().ConfigureAwait(false)).FirstOrDefault(t => t.IsSameAsOther(candidate) && candidate.IsSameAsOther(t));
            if (existing != null)
            {
                saveModel.Id = existing.Id;
                saveModel.NewName = existing.Name;
            }
            return saveModel;
        }

        private static void WriteJson(FavoriteTicket ticket)
        {
            ticket.TrafficTypesJson = JsonConvert.SerializeObject(ticket.TrafficTypeIds ?? new List<int>());
            ticket.SelectedTicketAddonsJson = JsonConvert.SerializeObject(ticket.TicketAddons ?? new List<Addon>());
            ticket.ZoneIdsJson = JsonConvert.SerializeObject(ticket.ZoneIds ?? new List<int>());
            ticket.SelectedTravellerCategoriesJson = JsonConvert.SerializeObject(ticket.SelectedTravellerCategories ?? new List<FavoriteTicketSelectedTraveller>());
        }

        private static void ReadJson(FavoriteTicket ticket)
        {
            ticket.TrafficTypeIds = Read<List<int>>(ticket.TrafficTypesJson);
            ticket.TicketAddons = Read<List<Addon>>(ticket.SelectedTicketAddonsJson);
            ticket.ZoneIds = Read<List<int>>(ticket.ZoneIdsJson);
            ticket.SelectedTravellerCategories = Read<List<FavoriteTicketSelectedTraveller>>(ticket.SelectedTravellerCategoriesJson);
        }

        private static T Read<T>(string json) where T : new()
        {
            return string.IsNullOrEmpty(json) ? new T() : JsonConvert.DeserializeObject<T>(json) ?? new T();
        }
    }
}
