using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    /// <summary>
    /// Raised when voucher or hospital tickets were fetched; TicketId is the first one (0 for none).
    /// </summary>
    public class SyncVoucherOrHospitalTicketsDoneEventArgs : EventArgs
    {
        public int TicketId { get; }

        public SyncVoucherOrHospitalTicketsDoneEventArgs(int ticketId)
        {
            TicketId = ticketId;
        }
    }
}
