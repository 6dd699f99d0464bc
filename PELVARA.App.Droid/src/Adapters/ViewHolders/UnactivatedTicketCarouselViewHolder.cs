/*
 * Displays a ticket that has not been activated yet, with the time left to activate it. On each
 * timer tick it refreshes that text and raises the expiry event once when the activation window
 * closes, using HasExpired as the guard.
 */
using System;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using Android.Views;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class UnactivatedTicketCarouselViewHolder : BaseTimedTicketCarouselViewHolder
    {
        public event EventHandler TicketExpiredEventHandler = delegate { };

        public UnactivatedTicketCarouselViewHolder(View itemView) : base(itemView)
        {
        }

        public override void Bind(BellaTicket ticket)
        {
            base.Bind(ticket);
            TimeLeftLabel.Text = Portable.Strings.TickettabActivationleftText;

            StartTimer();
            UpdateTicketOnTimeout();
        }

        public override void UpdateTicketOnTimeout()
        {
            TimeLeft.Text = Ticket.GetTimeLeftUntilActivation();

            // The window counts as closed one second before CanBeActivatedTo, measured against the
            // adjusted UTC clock, so the event fires as the displayed countdown reaches zero.
            if (Ticket.CanBeActivatedTo
                <= TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.AddSeconds(1)
                && !Ticket.HasExpired)
            {
                Ticket.HasExpired = true;
                TicketExpiredEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
