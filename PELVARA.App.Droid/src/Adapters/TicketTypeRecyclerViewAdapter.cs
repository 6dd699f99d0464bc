/*
 * Shows the categories passed in at construction and re-raises each row's tap. The adapter keeps
 * the caller's list object itself, so later changes to that list show only after a notify call.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.Adapters
{
    /// <summary>
    /// Lists the ticket categories that can be bought; ItemClick is raised with the tapped
    /// TicketTypeViewHolder as sender.
    /// </summary>
    public class TicketTypeRecyclerViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// No null check is made, so a null list throws on the first ItemCount read.
        /// </summary>
        private readonly List<BuyableProductCategory> _items;

        public event EventHandler ItemClick = delegate { };

        public TicketTypeRecyclerViewAdapter(List<BuyableProductCategory> items)
        {
            _items = items;
        }

        public override int ItemCount => _items.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((TicketTypeViewHolder)holder).Bind(_items[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_tickettype, parent, false);
            var viewHolder = new TicketTypeViewHolder(itemView);
            // Passes the holder's own sender on, not this, so listeners can cast sender to
            // TicketTypeViewHolder and read its ProductCategory.
            viewHolder.ItemClick += (s, e) => ItemClick?.Invoke(s, e);
            return viewHolder;
        }
    }
}
