/*
 * Holds a ticket id as an int whose setter is private to this class.
 */
using System;

namespace PELVARA.App.Droid.CustomEventArgs
{
    public class ShowTicketEventArgs :EventArgs
    {
        public int TicketId { get; private set; }

        public ShowTicketEventArgs(int ticketId)
        {
            TicketId = ticketId;
        }
    }
}
