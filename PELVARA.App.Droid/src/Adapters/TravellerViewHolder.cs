/*
 * Shows one traveller category row in a RecyclerView list with a name, an optional description, an
 * icon and a plus/minus counter. It passes the counter's add, subtract and value-change events on
 * to listeners, together with the row position. Bind stores the category and the position that
 * later counter events report, so events raised before the first Bind carry position 0.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Views.Counters;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Droid.Adapters
{
    public class TravellerViewHolder : RecyclerView.ViewHolder
    {
        private readonly Android.Widget.TextView _text;
        private readonly Android.Widget.TextView _description;
        private readonly PlusMinusCounter _counter;
        private readonly Android.Widget.ImageView _icon;
        /// <summary>
        /// Set on each Bind, so a recycled holder reports the position of the item it was last
        /// bound to, not the one it was created for.
        /// </summary>
        private int _position;

        /// <summary>
        /// Starts with an empty handler, so the event always has at least one subscriber. The int
        /// argument is the bound position.
        /// </summary>
        public event EventHandler<int> TravelerAdded = (a, b) => { };

        public event EventHandler<int> TravelerValueChanged = (a, b) => { };

        public event EventHandler<int> TravelerSubtracted = (a, b) => { };

        public TravellerCategory TravellerCategory { get; private set; }

        /// <summary>
        /// Passes straight through to the counter, so the adapter can enable or disable the buttons
        /// without reaching into the view.
        /// </summary>
        public bool PlusEnabled 
        { 
            get => _counter.PlusEnabled; 
            set => _counter.PlusEnabled = value; 
        }

        public bool MinusEnabled 
        { 
            get => _counter.MinusEnabled; 
            set => _counter.MinusEnabled = value; 
        }

        public TravellerViewHolder(View view) : base(view)
        {
            _text = view.FindViewById<Android.Widget.TextView>(Resource.Id.traffic_type_text);
            _description = view.FindViewById<Android.Widget.TextView>(Resource.Id.traffic_type_description);
            _counter = view.FindViewById<PlusMinusCounter>(Resource.Id.traffic_type_counter);
            // The three counter events are subscribed once here for the holder's lifetime. Bind
            // only changes the category and position they report.
            _counter.AddEventHandler += OnAdd;
            _counter.SubEventHandler += OnSubtracted;
            _counter.ValueChangeEventHandler += OnValueChange;
            _icon = view.FindViewById<Android.Widget.ImageView>(Resource.Id.traffic_type_icon);
        }

        public void Bind(TravellerItemModel travellerItemModel, int position)
        {
            this.TravellerCategory = travellerItemModel.TravellerCategory;
            this._position = position;
            _text.Text = travellerItemModel.TravellerCategory.Name;
            _icon.SetImageResource(travellerItemModel.TravellerCategory.IconId.ToTravellerIconResource());
            
            // A null or empty description collapses the view with Gone, so it takes no space.
            // Otherwise the view is made visible again, which a recycled row that had it hidden
            // needs.
            if (string.IsNullOrEmpty(travellerItemModel.TravellerCategory.Description))
                _description.Visibility = ViewStates.Gone;
            else
            {
                _description.Visibility = ViewStates.Visible;
                _description.Text = travellerItemModel.TravellerCategory.Description;
            }

            // The counter title is also set from the category name. Value receives the current
            // traveller count for this category.
            _counter.Title = travellerItemModel.TravellerCategory.Name;
            _counter.Value = travellerItemModel.NumberOfTravellers;
        }

        private void OnAdd(object sender, EventArgs e)
        {
            TravelerAdded?.Invoke(sender, _position);
        }

        private void OnSubtracted(object sender, EventArgs e)
        {
            TravelerSubtracted?.Invoke(sender, _position);
        }

        private void OnValueChange(object sender, EventArgs e)
        {
            TravelerValueChanged?.Invoke(sender, _position);
        }
    }
}
