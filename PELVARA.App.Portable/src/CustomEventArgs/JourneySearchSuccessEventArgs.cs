/*
 * Reports a successful journey search: how many journeys it fetched and which search type ran,
 * both fixed at construction.
 */
using System;
using PELVARA.App.Portable.Business.Enums;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class JourneySearchSuccessEventArgs : EventArgs
    {
        public JourneySearchSuccessEventArgs(int fetchedJourneys, JourneySearchType type)
        {
            FetchedJourneys = fetchedJourneys;
            SearchType = type;
        }

        public int FetchedJourneys { get; private set; }

        public JourneySearchType SearchType { get; private set; }
    }
}
