/*
 * Lists location search results as tappable rows with a name and an icon based on the stop type.
 * The adapter hands each holder a position callback; a tap looks up the entry at that position and
 * passes index and entry to the listener given in the constructor. UpdateLocationEntries copies
 * the incoming list before redrawing.
 */
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Portable.Business.Entities;
using AndroidX.RecyclerView.Widget;
using Android.Util;

namespace PELVARA.App.Droid.Adapters
{
    class LocationEntryRecyclerAdapter : RecyclerView.Adapter
    {
        IList<JourneyPoint> _locationEntries;
        Action<int, JourneyPoint> _listener;

        public LocationEntryRecyclerAdapter(Action<int, JourneyPoint> onClickItem)
        {
            _listener = onClickItem;
            _locationEntries = new List<JourneyPoint>();

            NotifyDataSetChanged();
        }
        public void UpdateLocationEntries(IList<JourneyPoint> locationEntries)
        {
            // ToList copies the list, so later changes to the caller's list do not reach the
            // adapter until the next update.
            _locationEntries = locationEntries.ToList();
            NotifyDataSetChanged();
        }

        public override int ItemCount => _locationEntries.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var h = (LocationEntryHolder)holder;
            h.Bind(_locationEntries[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                   Inflate(Resource.Layout.cardview_locationentry, parent, false);

            var viewHolder = new LocationEntryHolder(itemView, OnItemClick);

            return viewHolder;
        }

        /// <summary>
        /// The position comes from the holder's LayoutPosition at the time of the tap, so it
        /// matches the list as currently laid out.
        /// </summary>
        public void OnItemClick(int position)
        {
            _listener(position, _locationEntries[position]);
        }

        public JourneyPoint GetItemAt(int pos)
        {
            return _locationEntries[pos];
        }
    }

    public class LocationEntryHolder : RecyclerView.ViewHolder
    {
        TextView _textView;
        ImageView _iconView;
        View _itemView;

        public LocationEntryHolder(View itemView, Action<int> onClick) : base(itemView)
        {
            _textView = itemView.FindViewById<TextView>(Resource.Id.journeyStation);
            _iconView = itemView.FindViewById<ImageView>(Resource.Id.journeyStationIcon);
            // LayoutPosition is read when the click happens, not when the holder is created, so a
            // recycled holder reports its current row.
            itemView.Click += (s, e) => onClick(LayoutPosition);
            _itemView = itemView;
        }
        private int GetStopTypeDrawableId(JourneyPointType pointType)
        {
            // Train stations share the bus icon, and metro shares the default icon with any other
            // type.
            switch (pointType)
            {
                case (JourneyPointType.BusStop):
                    return Resource.Drawable.il_stop_bus;
                case (JourneyPointType.Address):
                    return Resource.Drawable.il_stop_address;
                case (JourneyPointType.TrainStation):
                    return Resource.Drawable.il_stop_bus;
                case (JourneyPointType.Metro):
                    return Resource.Drawable.il_stop_salt;

                default:
                    return Resource.Drawable.il_stop_salt;
            }
        }

        public void Bind(JourneyPoint locationEntry)
        {
            _textView.Text = locationEntry.Name;
            _iconView.SetImageResource(GetStopTypeDrawableId(locationEntry.Type));
            // Uses the name as the row's accessibility label so screen readers read the whole row.
            _itemView.ContentDescription = locationEntry.Name;
        }
    }
}
