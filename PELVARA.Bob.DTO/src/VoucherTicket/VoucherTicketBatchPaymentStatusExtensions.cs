/*
 * Turns a batch payment status into its Swedish display text. Each of the three handled statuses
 * has a fixed string, and any other value throws InvalidOperationException naming the value.
 */
using System;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    public static class VoucherTicketBatchPaymentStatusExtensions
    {
        public static string ToPrettyString(this VoucherTicketBatchPaymentStatus status)
        {
            switch (status)
            {
                case VoucherTicketBatchPaymentStatus.Created: return "Skapad";
                case VoucherTicketBatchPaymentStatus.NotCreated: return "Ej skapad";
                case VoucherTicketBatchPaymentStatus.Payed: return "Betald";
            }

            throw new InvalidOperationException($"No way to format payment status {status}");
        }
    }
}
