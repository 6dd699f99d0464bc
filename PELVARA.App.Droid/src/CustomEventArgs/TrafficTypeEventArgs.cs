/*
 * Carries the traffic type items from a list and derives the ids of the items marked Selected.
 */
using System;
using System.Collections.Generic;
using PELVARA.App.Droid.Models;

namespace PELVARA.App.Droid.CustomEventArgs
{
    public class TrafficTypeEventArgs : EventArgs
    {

        public TrafficTypeItemModel[] TrafficTypes;

        public List<int> SelectedTrafficTypeIds
        {
            get
            {
                // Built fresh on each read, in array order: items 2, 5 and 7 with only 5 and 7
                // selected yield [5, 7]. An empty array gives an empty list, and a null array
                // throws at the foreach.
                var selectedTypes = new List<int>();
                foreach (var type in TrafficTypes)
                {
                    if (type.Selected)
                    {
                        selectedTypes.Add(type.Id);
                    }
                }
                return selectedTypes;
            }
        }

        public TrafficTypeEventArgs(TrafficTypeItemModel[] listData)
        {
            TrafficTypes = listData;
        }

    }
}
