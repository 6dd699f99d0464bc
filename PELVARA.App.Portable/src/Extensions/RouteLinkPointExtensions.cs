/*
 * Formats an intermediate point's arrival time. The real-time value is used only when it is
 * requested and the point is flagged as deviating. A non-timing point gets a literal "ca" prefix
 * instead of the localized circa text.
 */
using System;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Formatters;

namespace PELVARA.App.Portable.Extensions
{
    public static class RouteLinkPointExtensions
    {
        public static string GetLocalArrivalTime(this RouteLinkPoint routeLinkPoint, bool isRealTime = false)
        {
            DateTime time;

            if (isRealTime && routeLinkPoint.HasRealTimeArrivalDeviation)
            {
                // Reads Value directly, so this relies on the deviation flag only being set when a
                // real-time arrival exists.
                time = routeLinkPoint.RealTimeArrivalDateTime.Value;
            }
            else
            {
                time = routeLinkPoint.ArrivalDateTime;
            }

            if (!routeLinkPoint.ArrivalIsTimingPoint)
            {
                return $"ca {time.ToLocalTimeFormat()}";
            }

            return time.ToLocalTimeFormat();
        }
    }
}
