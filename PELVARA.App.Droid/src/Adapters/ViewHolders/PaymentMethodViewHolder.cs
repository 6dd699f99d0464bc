using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    /// <summary>
    /// Row in the payment-method list: icon and label. A tap passes the adapter position to the
    /// callback given at creation.
    /// </summary>
    public class PaymentMethodViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Icon { get; private set; }
        public TextView Text { get; private set; }

        public PaymentMethodViewHolder(View itemView, Action<int> onClick) : base(itemView)
        {
            Icon = itemView.FindViewById<ImageView>(Resource.Id.paymentmethod_icon);
            Text = itemView.FindViewById<TextView>(Resource.Id.paymentmethod_text);
            // Attached once per view; AdapterPosition is read at tap time, so it is the current row.
            itemView.Click += (sender, e) => onClick(AdapterPosition);
        }
    }
}
