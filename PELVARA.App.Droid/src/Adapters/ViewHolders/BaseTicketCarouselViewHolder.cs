/*
 * Base view holder for ticket cards in a carousel. The constructor looks up the shared labels and
 * three buttons once and hooks up their clicks. Bind fills the labels from a ticket and stores it.
 * Each button click raises its own public event carrying the stored ticket, so listeners get
 * whichever ticket was bound last, and before any Bind the event args hold null. Subclasses reach
 * the views through the protected fields and can extend Bind, which is virtual.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Droid.Framework;
using PELVARA.App.Droid.Framework.Views.Buttons;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public abstract class BaseTicketCarouselViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Set by Bind and read by all three click handlers, so the events report the ticket this
        /// recycled holder currently shows.
        /// </summary>
        protected BellaTicket Ticket;

        public event EventHandler<TicketClickedEventArgs> TicketInfoClickedEventHandler;
        public event EventHandler<TicketClickedEventArgs> ActivateClickedEventHandler;
        public event EventHandler<TicketClickedEventArgs> SendClickedEventHandler; 

        protected TextView TicketInfoLabel;
        protected TextView TicketTypeLabel;
        protected TextView TimeLeftLabel;
        protected TextView TimeLeft;
        
        protected StandardButton InfoButton;
        protected CheckoutButton ActivateButton;
        protected CheckoutButton SendButton;

        public BaseTicketCarouselViewHolder(View itemView) : base(itemView)
        {
            TicketTypeLabel = itemView.FindViewById<TextView>(Resource.Id.TicketTypeLabel);
            TimeLeftLabel = itemView.FindViewById<TextView>(Resource.Id.ValidityLabel);
            TimeLeft = itemView.FindViewById<TextView>(Resource.Id.TimeLeft);

            TicketInfoLabel = itemView.FindViewById<TextView>(Resource.Id.ticket_card_title);

            InfoButton = itemView.FindViewById<StandardButton>(Resource.Id.ticket_info_button); 
            // Click handlers are attached once here, not in Bind, so binding a recycled holder
            // again does not stack subscriptions.
            InfoButton.Click += OnTicketInfoClicked;
            InfoButton.Text = Strings.TickettabTicketinfoTextlink;

            ActivateButton = itemView.FindViewById<CheckoutButton>(Resource.Id.activate_ticket_button);
            ActivateButton.Text = Strings.SharedActivateticketButton;
            ActivateButton.Click += OnActivateClicked;

            SendButton = itemView.FindViewById<CheckoutButton>(Resource.Id.TicketSendButton);
            SendButton.Text = Strings.TicketinfocardSendticketButton;
            SendButton.Click += OnSendTicketClicked;
        }

        private void OnSendTicketClicked(object sender, EventArgs e)
        {
            SendClickedEventHandler?.Invoke(this, new TicketClickedEventArgs(Ticket));
        }

        private void OnActivateClicked(object sender, EventArgs e)
        {
            ActivateClickedEventHandler?.Invoke(this, new TicketClickedEventArgs(Ticket));
        }

        protected void OnTicketInfoClicked(object sender, EventArgs e)
        {
            TicketInfoClickedEventHandler?.Invoke(this, new TicketClickedEventArgs(Ticket));
        }

        public virtual void Bind(BellaTicket ticket)
        {
            Ticket = ticket;
            TicketTypeLabel.Text = Ticket.ProductCategory.Name;
            // The card title joins the formatted ticket type and the zone text with a comma and a
            // space, as in "<type>, <zones>".
            TicketInfoLabel.Text = $"{Ticket.GetFormattedTicketTypeString()}, {TextGeneratorHelper.ToZoneCodestringWithTitle(Ticket.Zones)}";
            TimeLeft.Text = Ticket.TimeLeft();

            // Both branches set visibility because a recycled holder may still show the Send
            // button state from its previous ticket.
            if (!ticket.CanBeTransferred)
            {
                SendButton.Visibility = ViewStates.Gone;
            }
            else
            {
                SendButton.Visibility = ViewStates.Visible;
            }
        }
    }
}
