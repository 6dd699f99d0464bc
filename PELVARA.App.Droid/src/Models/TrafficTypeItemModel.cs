/*
 * Holds one selectable traffic type row: a display label, a numeric id, an icon drawable resource
 * id, and a selected flag that defaults to false.
 */
using System;

namespace PELVARA.App.Droid.Models
{
    public class TrafficTypeItemModel
    {
        public TrafficTypeItemModel(String label, int id, int iconImageResource, bool selected = false)
        {
            Label = label;
            Id = id;
            IconImageResource = iconImageResource;
            Selected = selected;
        }

        public String Label { get; set; }
        public int Id { get; set; }
        public int IconImageResource { get; set; }
        public bool Selected { get; set; }
    }
}
