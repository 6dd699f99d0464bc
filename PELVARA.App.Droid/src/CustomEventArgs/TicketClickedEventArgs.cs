/*
 * Carries the BellaTicket that an event refers to; it is set once and then read-only.
 */
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.CustomEventArgs
{
    public class TicketClickedEventArgs : System.EventArgs
    {
        public BellaTicket Ticket { get; }

        public TicketClickedEventArgs(BellaTicket ticket)
        {
            Ticket = ticket;
        }
    }
}
