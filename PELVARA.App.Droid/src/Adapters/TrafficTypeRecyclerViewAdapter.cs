using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Models;

namespace PELVARA.App.Droid.Adapters
{
    /// <summary>
    /// Multi-choice list of traffic types. Ticking a row, or tapping anywhere on it, sets the
    /// Selected flag of the item object itself, so the caller reads the choice from its own items.
    /// </summary>
    public class TrafficTypeRecyclerViewAdapter : RecyclerView.Adapter
    {
        private readonly List<TrafficTypeItemModel> _items;

        class TrafficTypeViewHolder : RecyclerView.ViewHolder
        {
            private readonly ImageView _icon;
            private readonly TextView _text;
            private readonly CheckBox _checkBox;
            private TrafficTypeItemModel _item;

            public TrafficTypeViewHolder(View view) : base(view)
            {
                _icon = view.FindViewById<ImageView>(Resource.Id.traffictype_icon);
                _text = view.FindViewById<TextView>(Resource.Id.traffictype_text);
                _checkBox = view.FindViewById<CheckBox>(Resource.Id.traffictype_checkbox);
                // The check box is the one place the flag is written; a tap on the row toggles it.
                _checkBox.CheckedChange += OnCheckedChange;
                view.Click += (s, e) => _checkBox.Checked = !_checkBox.Checked;
            }

            private void OnCheckedChange(object sender, EventArgs e)
            {
                if (_item != null)
                    _item.Selected = _checkBox.Checked;
            }

            internal void Bind(TrafficTypeItemModel item)
            {
                _item = item;
                _text.Text = item.Label;
                _icon.SetImageResource(item.IconImageResource);
                _checkBox.Checked = item.Selected;
                _checkBox.ContentDescription = item.Label;
            }
        }

        public TrafficTypeRecyclerViewAdapter(List<TrafficTypeItemModel> items)
        {
            _items = items;
        }

        public override int ItemCount => _items.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((TrafficTypeViewHolder)holder).Bind(_items[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_traffictype, parent, false);
            return new TrafficTypeViewHolder(itemView);
        }
    }
}
