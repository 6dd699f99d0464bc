/*
 * Helpers for a departure from a stop: its effective departure time and its stop location label.
 */
using System;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Extensions
{
    public static class StopPointDepartureExtensions
    {
        
        /// <summary>
        /// Returns RealTime departure if RealTime exists, else returns Default departure time.
        /// </summary>
        public static DateTime RealTimeDepartureIfExistsOrElseDefaultDeparture(this StopPointDeparture departure)
        {
            return departure.HasRealTimeDepartureDeviation ? departure.RealTimeDepartureDateTime.Value : departure.DepartureDateTime;
        }

        /// <summary>
        /// Combines the line's track or bus stop label from GetLineStopText with the area,
        /// separated by a space.
        /// </summary>
        public static string GetStopLocationName(this StopPointDeparture departure)
        {
	        return $"{departure.Line.GetLineStopText()} {departure.Area}";
        }

    }
}
