/*
 * Reports a completed ticket purchase with the resulting ticket and a purchase count; both are set
 * once in the constructor and read-only afterwards.
 */
using System;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class BuyTicketDoneEventArgs : EventArgs
    {
        public BuyTicketDoneEventArgs(BellaTicket ticket, long purchaseCount)
        {
            Ticket = ticket;
            PurchaseCount = purchaseCount;
        }
        public BellaTicket Ticket { get; private set; }
        public long PurchaseCount { get; private set; }
    }
}
