/*
 * Passes a journey together with a cancellation token, so a handler doing work for that journey
 * can observe cancellation requested by the raiser.
 */
using System;
using System.Threading;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class JourneyCancellableEventArgs : EventArgs
    {

        public CancellationToken CancellationToken { get; private set; }

        public Journey Journey { get; private set; }

        public JourneyCancellableEventArgs(Journey journey, CancellationToken ct)
        {
            Journey = journey;
            CancellationToken = ct;
        }
    }
}
