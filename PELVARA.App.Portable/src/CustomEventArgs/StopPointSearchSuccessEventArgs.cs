/*
 * Reports a successful stop point search with the number of stop points fetched, fixed at
 * construction.
 */
using System;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class StopPointSearchSuccessEventArgs : EventArgs
    {
        public StopPointSearchSuccessEventArgs(int fetchedStops)
        {
            FetchedStopPoints = fetchedStops;
        }

        public int FetchedStopPoints { get; private set; }
    }
}
