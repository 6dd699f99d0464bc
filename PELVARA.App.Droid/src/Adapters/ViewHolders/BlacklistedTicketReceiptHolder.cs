/*
 * Shows a transaction-history row for a locked ticket. A tap on its icon is reported as a
 * TicketClickedEventArgs carrying the ticket last passed to Bind.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class BlacklistedTicketReceiptHolder : RecyclerView.ViewHolder
    {
        private readonly Android.Widget.TextView _text;
        private readonly Android.Widget.ImageView _icon;
        /// <summary>
        /// Kept only so the click event can hand it back; the row text does not depend on it.
        /// </summary>
        private BellaTicket _ticket;
        
        public event EventHandler<TicketClickedEventArgs> OnTicketClick = (a, b) => { };

        public BlacklistedTicketReceiptHolder(View itemView) : base(itemView)
        {
            _text = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.receipt_unplanned_typetext);
            _icon = itemView.FindViewById<Android.Widget.ImageView>(Resource.Id.receipt_unplanned_typeicon);
            _icon.Click += OnInfoClicked;
        }

        private void OnInfoClicked(object sender, EventArgs e)
        {
            OnTicketClick?.Invoke(this, new TicketClickedEventArgs(_ticket));
        }

        public void Bind(BellaTicket ticket)
        {
            _ticket = ticket;

            // Every ticket gets the same fixed locked-ticket string.
            _text.Text = PELVARA.App.Portable.Strings.TransactionhistorycardLockedticketText;
        }
    }
}
