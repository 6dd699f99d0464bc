/*
 * Carries a settable flag telling a card-close handler whether to run its callback.
 */
using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class CloseCardEventArgs : EventArgs
    {
        public bool ShouldRunCallback { get; set; }

        public CloseCardEventArgs(bool shouldRunCallback)
        {
            ShouldRunCallback = shouldRunCallback;
        }
    }
}
