/*
 * Lists payment methods with a label and an icon. Tapping a row marks that item as selected and
 * raises OnDone so the caller can act on the choice.
 */
using System;
using System.Collections.Generic;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Droid.Models;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace PELVARA.App.Droid.Adapters
{
    public class PaymentMethodRecyclerViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The caller's list, held by reference, so a selection flag set here is visible to the
        /// caller.
        /// </summary>
        List<PaymentMethodItemModel> _items;
        public event EventHandler OnDone = delegate { };

        public PaymentMethodRecyclerViewAdapter(List<PaymentMethodItemModel> items)
        {
            _items = items;
        }

        public override int ItemCount => _items.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var h = holder as PaymentMethodViewHolder;

            h.Text.Text = _items[position].Label;
            h.Icon.SetImageResource(_items[position].IconImageResource);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View itemView = LayoutInflater.From(parent.Context).
                   Inflate(Resource.Layout.cardview_paymentmethod, parent, false);

            var viewHolder = new PaymentMethodViewHolder(itemView, OnItemClick);

            return viewHolder;
        }

        void OnItemClick(int obj)
        {
            // Only sets the tapped item's flag; no other item's Selected value is changed.
            _items[obj].Selected = true;
            OnDone?.Invoke(this, null);
        }
    }
}
