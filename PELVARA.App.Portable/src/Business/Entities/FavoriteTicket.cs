/*
 * Saved ticket choice: product category, activation flag, zones, traffic types, addons and
 * traveller counts, with each list ignored by SQLite and paired with a string column named for it.
 * IsSameAsOther checks the scalar fields first, then the lists by count and membership, and hands
 * addons and travellers to helpers that also compare values. Failures while comparing are reported
 * through AnalyticsHelper and count as not the same. ToPredefinedProduct turns the favorite into a
 * product entry for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO;

namespace PELVARA.App.Portable.Business.Entities
{
    public class FavoriteTicket
    {

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }

        public string Name { get; set; }

        public int ProductCategoryId { get; set; }

        public int IconId { get; set; }

        public bool ActivateNow { get; set; }

        /// <summary>
        /// The list is not stored by SQLite; TrafficTypesJson is the column stored beside it, and
        /// the same pairing holds for addons, zones and travellers below.
        /// </summary>
        [SQLite.Ignore]
        public IList<int> TrafficTypeIds { get; set; } = new List<int>();
        public string TrafficTypesJson { get; set; }

        [SQLite.Ignore]
        public IList<Addon> TicketAddons { get; set; } = new List<Addon>();
        public string SelectedTicketAddonsJson { get; set; }

        [SQLite.Ignore]
        public IList<int> ZoneIds { get; set; } = new List<int>();
        public string ZoneIdsJson { get; set; }

        [SQLite.Ignore]
        public IList<FavoriteTicketSelectedTraveller> SelectedTravellerCategories { get; set; } = new List<FavoriteTicketSelectedTraveller>();
        public string SelectedTravellerCategoriesJson { get; set; }

        /// <summary>
        /// Comparing to an <see cref="FavoriteTicket"/> and the value on a given addon is considered the same if both are missing or if both has the same value.
        /// </summary>
        public bool IsSameAsOther(FavoriteTicket OtherFavoriteTicket)
        {
            // A null argument is reported rather than thrown and compares as different.
            if (OtherFavoriteTicket == null)
            {
                AnalyticsHelper.Instance.SendException(typeof(FavoriteTicket), "Trying to compare FavoriteTicket that is null", new ArgumentNullException(), false, nameof(IsSameAsOther));
                return false;
            }
            else
            {
                // Any exception thrown while comparing, such as from a null list, is caught,
                // reported with which zone and traffic type lists were null, and treated as
                // different.
                try
                {

                    if (OtherFavoriteTicket.ProductCategoryId != ProductCategoryId)
                        return false;
                    if (ActivateNow != OtherFavoriteTicket.ActivateNow)
                        return false;
                    // Zones match in any order: count first, then every other zone must be in this
                    // list, so {4,7} matches {7,4} but not {4}.
                    if (OtherFavoriteTicket.ZoneIds.Count != ZoneIds.Count || !OtherFavoriteTicket.ZoneIds.All(ZoneIds.Contains))
                        return false;

                    if (OtherFavoriteTicket.TrafficTypeIds.Count != TrafficTypeIds.Count || !OtherFavoriteTicket.TrafficTypeIds.All(TrafficTypeIds.Contains))
                        return false;
                    // Ids alone are not enough here: addons and travellers also need equal values
                    // for the same key.
                    if (!AllAddonsAreFoundAndWithSameValue(OtherFavoriteTicket.TicketAddons))
                        return false;
                    if (!AllTravellersFoundWithSameValue(OtherFavoriteTicket.SelectedTravellerCategories))
                        return false;

                    return true;
                }
                catch (Exception ex)
                {
                    AnalyticsHelper.Instance.SendException(
                        typeof(FavoriteTicket),
                        $"Some thing went wrong while comparing FavoriteTickets. OtherFavoriteTicket ZoneIds is null = {OtherFavoriteTicket.ZoneIds == null} And this ZoneIds is null = {ZoneIds == null} And OtherFavoriteTicket TrafficTypeIds is null = {OtherFavoriteTicket.TrafficTypeIds == null} And this TrafficTypeIds is null = {TrafficTypeIds == null}",
                        ex,
                        false,
                        nameof(IsSameAsOther));
                    return false;
                }
            }
        }
        /// <summary>
        /// Both lists must hold the same categories, compared by traveller count. The inner loop
        /// stops at the first entry with the same category id.
        /// </summary>
        private bool AllTravellersFoundWithSameValue(IList<FavoriteTicketSelectedTraveller> otherTravellers)
        {
            // Unequal counts fail before any lookup, for example two categories here against three
            // there.
            if (SelectedTravellerCategories.Count != otherTravellers.Count)
                return false;
            foreach (var t in SelectedTravellerCategories)
            {
                var found = false;
                foreach (var item in otherTravellers)
                {
                    if (t.TravellerCategoryId == item.TravellerCategoryId)
                    {
                        // A matched category with a different count fails at once, for example
                        // category 1 with 2 travellers against category 1 with 3.
                        if (t.NumberOfTravellers != item.NumberOfTravellers)
                        {
                            return false;
                        }
                        found = true;
                        break;
                    }
                }
                // A category here with no entry in the other list fails.
                if (!found)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Both lists must hold the same addons, compared by Value. The inner loop stops at the
        /// first entry with the same Id.
        /// </summary>
        private bool AllAddonsAreFoundAndWithSameValue(IList<Addon> otherAddons)
        {
            if (TicketAddons.Count != otherAddons.Count)
                return false;
            foreach (var t in TicketAddons)
            {
                var found = false;
                foreach (var item in otherAddons)
                {
                    if (t.Id == item.Id)
                    {
                        // A matched addon whose Value differs ends the comparison as not the same.
                        if (t.Value != item.Value)
                        {
                            return false;
                        }
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a Favorite-type product entry that reuses this row's Id, icon and name as title,
        /// always active, sorted at 1, with a single-space subtitle and a fixed description.
        /// </summary>
        public PredefinedProduct ToPredefinedProduct()
        {
            return new PredefinedProduct
            {
                Id = Id,
                IconId = IconId,
                IsActive = true,
                Description = "Favorite ticket",
                Sort = 1,
                Subtitle = " ",
                Title = Name,
                Type = Bob.DTO.PredefinedProduct.PredefinedType.Favorite
            };
        }
    }
}
