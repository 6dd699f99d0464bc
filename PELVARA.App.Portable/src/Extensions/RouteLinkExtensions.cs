/*
 * Extension methods for route links and lines that produce stop and platform text, time strings
 * with a circa prefix, direction and stop-count text, travel times and line colour codes. A route
 * link is one leg of a journey, and JourneyExtensions calls these methods to build its own text.
 * Optional real-time values are used over scheduled ones where present. A null traffic type is
 * treated as neither walking nor track bound wherever it is null-checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Design;
using PELVARA.App.Portable.Formatters;
using PELVARA.App.Portable.Helpers;
using RouteLink = PELVARA.App.Portable.Business.Entities.RouteLink;
using Line = PELVARA.App.Portable.Business.Entities.Line;

namespace PELVARA.App.Portable.Extensions
{
    public static class RouteLinkExtensions
    {


		/// <summary>
		/// True as soon as any leg has a non-timing arrival or departure, or any intermediate point
		/// has a non-timing arrival. An empty list gives false.
		/// </summary>
		public static bool HasCircaTime(this IList<RouteLink> routelinks) {
			foreach (var routeLink in routelinks) {
				if (!routeLink.ArrivalIsTimingPoint || !routeLink.DepartureIsTimingPoint)
					return true;
				foreach (var pOR in routeLink.PointsOnRoute) {
					if (!pOR.ArrivalIsTimingPoint)
						return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Returns an empty string for an unnamed origin and "from here" for a censored one. A
		/// non-walking leg with a real area (not empty and not "--") gets the track or location
		/// label. For example, track-bound name "Central" with area "3" gives "Central {track} 3",
		/// where a non-breaking space keeps the label and area on one line.
		/// </summary>
		public static string GetStartPointText(this RouteLink routeLink)
        {
            if (!string.IsNullOrEmpty(routeLink.From.Name))
            {
                if (routeLink.From.Type == StopPointType.CensoredPoint)
                {
                    return Strings.fromHere;
                }

                if (!(routeLink.Line.TrafficType?.IsWalk ?? false) &&
                    !string.IsNullOrEmpty(routeLink.From.Area) && !routeLink.From.Area.Equals("--"))
                {
                    var stopPointText = routeLink.Line.TrafficType?.IsTrackBound ?? false
                        ? Strings.stopPointTrack
                        : Strings.stopPointLocation;

                    return $"{routeLink.From.Name} {stopPointText}\u00A0{routeLink.From.Area}";
                }

                return routeLink.From.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Mirrors GetStartPointText for the destination, except that a censored point gives the
        /// "location on map" text.
        /// </summary>
        public static string GetStopPointText(this RouteLink routeLink)
        {
            if (!string.IsNullOrEmpty(routeLink.To.Name))
            {
                if (routeLink.To.Type == StopPointType.CensoredPoint)
                {
                    return Strings.locationOnMap;
                }

                if (!(routeLink.Line.TrafficType?.IsWalk ?? false)
                    && !string.IsNullOrEmpty(routeLink.To.Area) && !routeLink.To.Area.Equals("--"))
                {
                    var stopPointText = routeLink.Line.TrafficType?.IsTrackBound ?? false
                        ? Strings.stopPointTrack
                        : Strings.stopPointLocation;

                    return $"{routeLink.To.Name} {stopPointText}\u00A0{routeLink.To.Area}";
                }

                return routeLink.To.Name;
            }
            return string.Empty;
        }

        public static bool HasPointsOnRoute(this RouteLink routeLink)
        {
            return routeLink.PointsOnRoute != null && routeLink.PointsOnRoute.Any();
        }

        /// <summary>
        /// Returns false whenever the effective arrival (real-time, if flagged and present) differs
        /// from the scheduled arrival. Otherwise it requires this leg's destination stop id to
        /// equal the next leg's origin id, and the two effective times to be equal.
        /// </summary>
        public static bool IsConnected(this RouteLink routeLink, RouteLink connectedRouteLink)
        {
            var arrivalTime = routeLink.HasRealTimeArrivalDeviation ? routeLink.RealTimeArrivalDateTime ?? routeLink.ArrivalDateTime : routeLink.ArrivalDateTime;

            if (!arrivalTime.Equals(routeLink.ArrivalDateTime))
            {
                return false;
            }

            return (routeLink.To.Id.Equals(connectedRouteLink.From.Id) && (routeLink.HasRealTimeArrivalDeviation ? routeLink.RealTimeArrivalDateTime ?? routeLink.ArrivalDateTime : routeLink.ArrivalDateTime).Equals(
                connectedRouteLink.HasRealTimeDepartureDeviation ? connectedRouteLink.RealTimeDepartureDateTime ?? connectedRouteLink.DepartureDateTime : connectedRouteLink.DepartureDateTime));
        }

        /// <summary>
        /// The departure variant joins the circa prefix with a non-breaking space, while the
        /// arrival variant below uses a plain space.
        /// </summary>
        public static string GetLocalDepartureTime(this RouteLink routeLink, bool realtime = false)
        {
            var time = !realtime
                ? routeLink.DepartureDateTime
                : routeLink.RealTimeDepartureDateTime ?? routeLink.DepartureDateTime;

            if (!routeLink.DepartureIsTimingPoint)
            {
                return $"{Strings.SharedCircaText}\u00A0{time.ToLocalTimeFormat()}";
            }

            return time.ToLocalTimeFormat();
        }

        public static string GetLocalArrivalTime(this RouteLink routeLink, bool realtime = false)
        {
            var time = !realtime
                ? routeLink.ArrivalDateTime
                : routeLink.RealTimeArrivalDateTime ?? routeLink.ArrivalDateTime;

            if (!routeLink.ArrivalIsTimingPoint)
            {
                return $"{Strings.SharedCircaText} {time.ToLocalTimeFormat()}";
            }

            return time.ToLocalTimeFormat();
        }

        public static string GetTowardsText(this RouteLink routeLink)
        {
            // A "#" in the destination gives "{type} {towards} {location on map}" in lowercase.
            // Types flagged ShowNameInsteadOfLineNo get their name as a prefix, and all others get
            // just "{towards} {destination}".
            if (routeLink.Line.Towards.Contains("#"))
            {
                return
                    $"{routeLink.Line.TrafficType.Name} {Strings.towards} {Strings.locationOnMap.ToLowerInvariant()}";
            }

            if (routeLink.Line.TrafficType.ShowNameInsteadOfLineNo)
            {
                return $"{routeLink.Line.TrafficType.Name} {Strings.towards} {routeLink.Line.Towards}";
            }

            return $"{Strings.towards} {routeLink.Line.Towards}";
        }

        /// <summary>
        /// Walking legs show the walk label instead of a line name.
        /// </summary>
        public static string GetLineNoText(this Line line)
        {
            if (line.TrafficType?.IsWalk ?? false)
                return Strings.trafficTypeWalk;

            if (string.IsNullOrEmpty(line.Name))
            {
                return string.Empty;
            }

            return line.Name;
        }

        public static string GetLineStopText(this Line line)
        {
            // Track label when there is no line number or there is a train number, e.g. LineNo 0
            // or TrainNo 512; otherwise the bus stop location label.
            return line.LineNo == 0 || line.TrainNo != 0 ? Strings.stopPointTrack : Strings.BusstopcardLocationLabel;
        }

        public static string GetStopType(this RouteLink routelink)
        {
            return routelink.Line.TrafficType.IsTrackBound ? Strings.stopPointTrack : Strings.stopPointLocation;
        }

        /// <summary>
        /// Walking legs show the distance, e.g. 250 gives "250 m", or nothing if it is unknown.
        /// Other legs show nothing without intermediate points, the single-stop text for one, and
        /// the formatted count for more, e.g. 4.
        /// </summary>
        public static string GetTowardsExtraText(this RouteLink routeLink)
        {
            if (routeLink.Line.TrafficType?.IsWalk ?? false)
            {
                return routeLink.WalkingDistance.HasValue ? $"{routeLink.WalkingDistance} m" : string.Empty;
            }

            if (!(routeLink.PointsOnRoute?.Count > 0))
            {
                return string.Empty;
            }

            return routeLink.PointsOnRoute.Count == 1 ? Strings.passing1Stop : string.Format(Strings.passingXStops, routeLink.PointsOnRoute.Count);
        }

        public static string GetTravelTime(this RouteLink routeLink)
        {
            // Each end independently prefers its real-time value, so a real-time departure can be
            // paired with a scheduled arrival.
            var departureDateTime = routeLink.RealTimeDepartureDateTime ?? routeLink.DepartureDateTime;

            var arrivalDateTime = routeLink.RealTimeArrivalDateTime ?? routeLink.ArrivalDateTime;

            return TimeFormatter.CalculateTravelTime(departureDateTime, arrivalDateTime);
        }

        public static string GetLineTextColorCode(this Line line)
        {
            // Colour tables are keyed by the line number as a string. An unknown line gets white
            // text.
            var getResult = Constants.Instance.LineTextColors.TryGetValue(line.LineNo.ToString(), out var result);

            return getResult ? result : "#ffffff";
        }

        public static LineColors GetLineBackgroundColorCode(this Line line)
        {
            var getResult = Constants.Instance.LineBackgroundColors.TryGetValue(line.LineNo.ToString(), out var result);

            // An unknown line gets a new colour object holding only the standard fill colour.
            return getResult ? result : new LineColors() { FillColor = Constants.Instance.StandardFillColor };
        }

        /// <summary>
        /// True only when the deviation flag is set and a real-time value exists. When
        /// RealTimeDepartureDateTime is null, the scheduled time is compared with null, which is
        /// false.
        /// </summary>
        public static bool HasRealTimeDepartureDeviationThatIsNotNull(this RouteLink rl) => rl.HasRealTimeDepartureDeviation &&
                                                                                           (rl.RealTimeDepartureDateTime ?? rl.DepartureDateTime).Equals(rl.RealTimeDepartureDateTime);

        public static bool HasRealTimeArrivalDeviationThatIsNotNull(this RouteLink rl) => rl.HasRealTimeArrivalDeviation &&
                                                                                         (rl.RealTimeArrivalDateTime ?? rl.ArrivalDateTime).Equals(rl.RealTimeArrivalDateTime);

    }
}
