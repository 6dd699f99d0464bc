/*
 * Carries the try count of an ongoing ticket purchase verification, fixed at construction.
 */
using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class BuyTicketVerifyingEventArgs : EventArgs
    {
        public BuyTicketVerifyingEventArgs(int tryCount)
        {
            TryCount = tryCount;
        }

        public int TryCount { get; private set; }
    }
}
