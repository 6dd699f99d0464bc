/*
 * Carries a ticket choice between the buy card and the stored FavoriteTicket. FromBuyTicketModel
 * takes the card's category, its travellers with at least one traveller, its chosen add-ons and
 * its zones, and replaces missing lists with empty ones. ToEntity copies the lists again into a
 * new entity, so later edits to the model do not reach it. A model built by FromBuyTicketModel
 * keeps Id at 0.
 */
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Models
{
    /// <summary>
    /// A ticket choice (category, travellers, zones, add-ons) as a favourite ticket to save or
    /// edit. Id 0 means no saved favourite has this choice yet.
    /// </summary>
    public class SaveFavoriteTicketModel
    {
        public int Id { get; set; }
        public string NewName { get; set; }
        public int ProductCategoryId { get; set; }
        public int ProductCategoryIconId { get; set; }
        public bool ActivateNow { get; set; }
        public List<TravellerItemModel> SelectedTravellerCategories { get; set; } = new List<TravellerItemModel>();
        public IList<Addon> SelectedTicketAddons { get; set; } = new List<Addon>();
        public IList<int> ZoneIds { get; set; } = new List<int>();
        public IList<string> ZoneCodes { get; set; } = new List<string>();
        public string ZoneDescription { get; set; } = string.Empty;
        public IList<int> TrafficTypeIds { get; set; } = new List<int>();

        /// <summary>
        /// The chosen add-ons: a yes/no add-on by its name, any other as "name: value".
        /// </summary>
        public string GetAddonSummaryFormattedString()
        {
            // Example: a Boolean add-on "Bike" and another add-on "Luggage" with value "2" give
            // "Bike, Luggage: 2"; with no add-ons the result is an empty string.
            return string.Join(", ", SelectedTicketAddons.Select(a =>
                a.Type == AddonType.Boolean ? a.Name : $"{a.Name}: {a.Value}"));
        }

        public FavoriteTicket ToEntity()
        {
            // Travellers with a count of 0 are dropped, and the rest are reduced to their category
            // id and count.
            return new FavoriteTicket
            {
                Id = Id,
                Name = NewName,
                ProductCategoryId = ProductCategoryId,
                IconId = ProductCategoryIconId,
                ActivateNow = ActivateNow,
                TrafficTypeIds = TrafficTypeIds.ToList(),
                TicketAddons = SelectedTicketAddons.ToList(),
                ZoneIds = ZoneIds.ToList(),
                SelectedTravellerCategories = SelectedTravellerCategories
                    .Where(t => t.NumberOfTravellers > 0)
                    .Select(t => new FavoriteTicketSelectedTraveller { TravellerCategoryId = t.TravellerCategory.Id, NumberOfTravellers = t.NumberOfTravellers })
                    .ToList()
            };
        }

        /// <summary>
        /// The choice made on the buy card; add-ons count when they are selected or carry a
        /// true value.
        /// </summary>
        public static SaveFavoriteTicketModel FromBuyTicketModel(BuyTicketModel model, IList<int> trafficTypeIds)
        {
            // A missing zone list becomes empty; ids and codes come from the same list, so
            // ZoneIds[i] and ZoneCodes[i] belong to one zone.
            var zones = (model.ZonePresentations ?? Enumerable.Empty<PELVARA.Bob.DTO.Zones.ZonePresentationV2>()).ToList();
            // The name starts as the category name, travellers are filtered to counts above 0, and
            // missing add-ons or traffic types become empty lists.
            return new SaveFavoriteTicketModel
            {
                NewName = model.ProductCategory.Name,
                ProductCategoryId = model.ProductCategory.Id,
                ProductCategoryIconId = model.ProductCategory.IconId,
                ActivateNow = model.ActivateNow,
                SelectedTravellerCategories = model.TravellerCategories.Where(t => t.NumberOfTravellers > 0).ToList(),
                SelectedTicketAddons = (model.TicketAddons ?? new Addon[0]).Where(IsChosen).ToList(),
                ZoneIds = zones.Select(z => z.ZoneId).ToList(),
                ZoneCodes = zones.Select(z => z.ZoneCode).ToList(),
                ZoneDescription = model.ZoneDescription,
                TrafficTypeIds = trafficTypeIds?.ToList() ?? new List<int>()
            };
        }

        private static bool IsChosen(Addon addon)
        {
            // A Boolean add-on counts when it is ticked or when IsTrueValue holds for its Value; a
            // null Value is ruled out before that call.
            if (addon.Type == AddonType.Boolean)
                return addon.IsSelected || (addon.Value != null && addon.IsTrueValue());
            // Any other add-on counts when it is ticked or has a non-empty value, so "2" counts
            // while "" does not.
            return addon.IsSelected || !string.IsNullOrEmpty(addon.Value);
        }
    }
}
