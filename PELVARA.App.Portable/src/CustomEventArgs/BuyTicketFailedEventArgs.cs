/*
 * Reports a failed ticket purchase with a message and a purchase count; one constructor takes
 * plain message text, the other takes a backend error and copies its message.
 */
using System;
using PELVARA.App.Portable.Errors;
using PELVARA.Api.DTO.Error;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class BuyTicketFailedEventArgs : EventArgs
    {
        public BuyTicketFailedEventArgs(string message, long purchaseCount)
        {
            Message = message;
            PurchaseCount = purchaseCount;
        }

        public BuyTicketFailedEventArgs(BackendError error, long purchaseCount)
        {
            Message = error.Message;
            PurchaseCount = purchaseCount;
            Error = error;
        }

        public string Message { get; private set; }
        public long PurchaseCount { get; private set; }
        /// <summary>
        /// Stays null when the string constructor is used, and unlike the other properties it has a
        /// public setter.
        /// </summary>
        public BackendError Error { get; set; }
    }
}
