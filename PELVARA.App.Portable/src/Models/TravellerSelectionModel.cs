/*
 * Tracks how many travellers are chosen in each category against two limits: a total cap over all
 * categories and a cap per category. The constructor sums the given counts into
 * CurrentNumberOfTravellers, and each add or subtract updates the matching item and that running
 * total together, raising TravellersChanged only when a count actually changes. The Check methods
 * let a caller decide whether to enable add, subtract or all controls. Items are held by
 * reference, so the counts changed here are the caller's own TravellerItemModel objects.
 */
using System;
using System.Collections.Generic;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.App.Portable.Models
{
    public class TravellerSelectionModel
    {
        public event EventHandler TravellersChanged = delegate { };

        public TravellerSelectionModel(List<TravellerItemModel> travellerItems, int maxNumberOfTravellers, int individualMaxNumberOfTravellers)
        {
            TravellerItems = travellerItems;
            MaxNumberOfTravellers = maxNumberOfTravellers;
            IndividualMaxNumberOfTravellers = individualMaxNumberOfTravellers;

            // No limit is checked here, so the starting total is whatever the items already hold.
            foreach (TravellerItemModel travellerItem in travellerItems) {
                CurrentNumberOfTravellers += travellerItem.NumberOfTravellers;
            }
        }

        public List<TravellerItemModel> TravellerItems { get; private set; }

        public int MaxNumberOfTravellers { get; private set; }

        public int IndividualMaxNumberOfTravellers { get; private set; }

        public int CurrentNumberOfTravellers { get; private set; }

        /// <summary>
        /// True once the total reaches the cap; for example, 8 travellers with a maximum of 8
        /// disables every add.
        /// </summary>
        public bool CheckDisableAll() {
            if (!(CurrentNumberOfTravellers < MaxNumberOfTravellers)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Enabled only while the category is under its own cap and the total is under the overall
        /// cap; with caps of 8 in total and 3 each, a category at 3 is disabled even when the total
        /// is 5. An id not in the list returns true.
        /// </summary>
        public bool CheckIfAddEnabled(int categoryId)
        {
            foreach (TravellerItemModel travellerItem in TravellerItems)
            {
                if (travellerItem.TravellerCategory.Id == categoryId)
                {
                    if (travellerItem.NumberOfTravellers < IndividualMaxNumberOfTravellers && CurrentNumberOfTravellers < MaxNumberOfTravellers) {
                        return true;
                    } else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Disabled only when a known category is at zero; an unknown id returns true.
        /// </summary>
        public bool CheckIfSubtractionEnabled(int categoryId)
        {
            foreach (TravellerItemModel travellerItem in TravellerItems)
            {
                if (travellerItem.TravellerCategory.Id == categoryId)
                {
                    if (travellerItem.NumberOfTravellers == 0)
                    {
                        return false; 
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only the total cap is tested here; within this class, the per-category cap is tested
        /// only in CheckIfAddEnabled.
        /// </summary>
        public void AddTraveller(TravellerCategory category)
        {
            if (CurrentNumberOfTravellers < MaxNumberOfTravellers)
            {
                foreach (TravellerItemModel model in TravellerItems)
                {
                    // Compares with ==, which for a class without an overloaded operator means the
                    // same object rather than an equal id; the id overloads compare ids instead.
                    if (model.TravellerCategory == category)
                    {
                        model.NumberOfTravellers += 1;
                        CurrentNumberOfTravellers += 1;

                        // Fires with null event args; break stops at the first match, so a
                        // duplicated category is counted once.
                        TravellersChanged?.Invoke(this, null);
                        break;
                    }
                }
            }
        }

        public void AddTraveller(int categoryId)
        {
            if (CurrentNumberOfTravellers < MaxNumberOfTravellers)
            {
                foreach (TravellerItemModel model in TravellerItems)
                {
                    if (model.TravellerCategory.Id == categoryId)
                    {
                        model.NumberOfTravellers += 1;
                        CurrentNumberOfTravellers += 1;
                        
                        TravellersChanged?.Invoke(this, null);
                        break;
                    }
                }
            }
        }

        public void SubtractTraveller(TravellerCategory category)
        {
            foreach(TravellerItemModel model in TravellerItems)
            {
                if (model.TravellerCategory == category)
                {
                    // A count at zero is left as it is and raises no event, so counts and the
                    // total stay non-negative.
                    if(model.NumberOfTravellers > 0)
                    {
                        model.NumberOfTravellers -= 1;
                        CurrentNumberOfTravellers -= 1;

                        TravellersChanged?.Invoke(this, null);
                    }
                    // Break stops at the first match even when nothing was subtracted.
                    break;
                }
            }
        }

        public void SubtractTraveller(int categoryId)
        {
            foreach (TravellerItemModel model in TravellerItems)
            {
                if (model.TravellerCategory.Id == categoryId)
                {
                    if (model.NumberOfTravellers > 0)
                    {
                        model.NumberOfTravellers -= 1;
                        CurrentNumberOfTravellers -= 1;

                        TravellersChanged?.Invoke(this, null);
                    }
                    break;
                }
            }
        }
    }

}
