/*
 * Holder for one used-ticket receipt line. Bind fills the name, date and price from a ticket and
 * keeps the ticket. A click on the info icon raises TicketReceiptClickEventHandler with that kept
 * ticket.
 */
using AndroidX.RecyclerView.Widget;
using System;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class TicketReceiptHolder : RecyclerView.ViewHolder
    {
        private Android.Widget.TextView _nameTextView;
        private Android.Widget.TextView _dateTextView;
        private Android.Widget.TextView _priceTextView;
        private Android.Widget.ImageView _infoButton;
        /// <summary>
        /// Set in Bind and read by OnInfoClicked; before the first Bind, an info click sends null
        /// in the event args.
        /// </summary>
        private BellaTicket _ticket;

        public event EventHandler<TicketClickedEventArgs> TicketReceiptClickEventHandler;

        public TicketReceiptHolder(Android.Views.View itemView) : base(itemView)
        {
            _nameTextView = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.receipt_line_label);
            _dateTextView = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.ReceiptDate);
            _priceTextView = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.ReceiptPrice);

            _infoButton = itemView.FindViewById<Android.Widget.ImageView>(Resource.Id.ReceiptInfo);
            // Subscribed once in the constructor, so binding the holder again does not add more
            // handlers.
            _infoButton.Click += OnInfoClicked;
        }

        void OnInfoClicked(object sender, EventArgs e)
        {
            TicketReceiptClickEventHandler?.Invoke(this, new TicketClickedEventArgs(_ticket));
        }

        public void Bind(BellaTicket ticket)
        {
            // The name line is the localised used-ticket prefix, a space and the ticket's product
            // category name.
            _nameTextView.Text = $"{Strings.TransactionhistorycardUsedTicketPrefix} {ticket.ProductCategory.Name}";
            _ticket = ticket;
            // StartOfValidity can be empty; the null-conditional call then assigns null instead of
            // a formatted date.
            _dateTextView.Text = ticket.StartOfValidity?.ToLocalDateTimeFormat();
            _priceTextView.Text = ticket.Price.ToDisplayPriceWithCurrency();
        }
    }
}
