/*
 * Displays a blacklisted ticket with its type, time, info label and both buttons hidden. On each
 * timer tick it checks the ticket's validity and raises the expiry event once, using HasExpired as
 * the guard.
 */
using System;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using Android.Views;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class BlacklistedTicketCarouselViewHolder : BaseTimedTicketCarouselViewHolder
    {
        public event EventHandler TicketExpiredEventHandler = delegate { };

        public BlacklistedTicketCarouselViewHolder(View itemView) : base(itemView)
        {
            TicketTypeLabel.Visibility = ViewStates.Gone;
            TimeLeftLabel.Visibility = ViewStates.Gone;
            TimeLeft.Visibility = ViewStates.Gone;
            TicketInfoLabel.Visibility = ViewStates.Gone;
            SendButton.Visibility = ViewStates.Gone;
            ActivateButton.Visibility = ViewStates.Gone;
        }

        public override void Bind(BellaTicket ticket)
        {
            base.Bind(ticket);

            StartTimer();
            UpdateTicketOnTimeout();
        }

        public override void UpdateTicketOnTimeout()
        {
            global::Android.Util.Log.Info("TCRA", $"UpdateTicket {Ticket.Id}");

            // The threshold here is 1 rather than the 0 used for active tickets, and validity is
            // read with false. A truncated validity of 1 already counts as expired.
            if ((int)Ticket.CurrentValidity(false) <= 1
                && !Ticket.HasExpired)
            {
                Ticket.HasExpired = true;
                TicketExpiredEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
