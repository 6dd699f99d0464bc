/*
 * Picks the traffic type icon for a route link; two checks come before the line's own traffic type
 * icon.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Extensions
{
    public static class RouteLinkExtensions
    {
        public static int GetTrafficTypeDrawableId(this RouteLink routelink)
        {
            // A local service wins over a call trip. Line and its TrafficType are read here, so
            // both must be set, and the null branch in GetTrafficTypeDrawableId is not reached
            // from this path.
            if (routelink.Line.TrafficType.IsLocalService)
            {
                return 2131165380;
            }
            
            if (routelink.IsCallTrip)
            {
                return 2131165382;
            }

            return routelink.Line.TrafficType.GetTrafficTypeDrawableId();
        }

    }
}
