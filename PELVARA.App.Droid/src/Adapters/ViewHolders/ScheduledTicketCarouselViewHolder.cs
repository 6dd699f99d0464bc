/*
 * Displays a ticket that is scheduled but not yet valid, showing its ValidFrom text under the
 * scheduled-validity label with the activate button hidden. It derives from the untimed base
 * holder and has no tick update.
 */
using Android.Views;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class ScheduledTicketCarouselViewHolder : BaseTicketCarouselViewHolder
    {
        public ScheduledTicketCarouselViewHolder(View itemView) : base(itemView)
        {
        }

        public override void Bind(BellaTicket ticket)
        {
            base.Bind(ticket);
            TimeLeftLabel.Text = Portable.Strings.TickettabScheduledvaliditytimeLabel;
            TimeLeft.Text = Ticket.ValidFrom;
            ActivateButton.Visibility = ViewStates.Gone;
        }
    }
}
