/*
 * A single leg of a journey between two stop points, with planned and real-time times, notes, the
 * points and path along the route, and deviations. It is built from the journey API's RouteLinkV4
 * through an explicit cast, which also casts each nested object and list element with its own
 * operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELVARA.App.Portable.Business.Entities
{
    public class RouteLink
    {
        /// <summary>
        /// All four lists start empty, so a new RouteLink never has a null collection.
        /// </summary>
        public RouteLink()
        {
            Notes = new List<Note>();
            PointsOnRoute = new List<RouteLinkPoint>();
            Path = new List<Coordinate>();
            Deviations = new List<Deviation>();
        }



        public string RouteLinkKey { get; set; }
        public Line Line { get; set; }
        public StopPoint To { get; set; }
        public StopPoint From { get; set; }
        public DateTime DepartureDateTime { get; set; }
        public bool DepartureIsTimingPoint { get; set; }
        public bool HasRealTimeDepartureDeviation { get; set; }
        /// <summary>
        /// Null when no real-time time was supplied. The planned DepartureDateTime is always set.
        /// </summary>
        public DateTime? RealTimeDepartureDateTime { get; set; }
        public DateTime ArrivalDateTime { get; set; }
        public bool ArrivalIsTimingPoint { get; set; }
        public bool HasRealTimeArrivalDeviation { get; set; }
        public DateTime? RealTimeArrivalDateTime { get; set; }
        /// <summary>
        /// Nullable, so a missing distance stays distinct from zero.
        /// </summary>
        public int? WalkingDistance { get; set; }
        public bool IsCallTrip { get; set; }
        public IList<Note> Notes { get; set; }
        public IList<RouteLinkPoint> PointsOnRoute { get; set; }
        public IList<Coordinate> Path { get; set; }
        public IList<Deviation> Deviations { get; set; }
        public bool IsCancelled { get; set; }



        /// <summary>
        /// A null source gives null. For each list, a null source list becomes a new empty list: if
        /// v4.Notes is null, Notes ends up as an empty List rather than null. Otherwise every
        /// element is cast into a freshly built list, and a null note element stays null inside
        /// that list.
        /// </summary>
        public static explicit operator RouteLink(Api.DTO.Journey.RouteLinkV4 v4)
        {
            if(v4 is null)
                return null;

            return new RouteLink
            {
                RouteLinkKey = v4.RouteLinkKey,
                Line = (Line) v4.Line,
                To = (StopPoint) v4.To,
                From = (StopPoint) v4.From,
                DepartureDateTime = v4.DepartureDateTime,
                DepartureIsTimingPoint = v4.DepartureIsTimingPoint,
                HasRealTimeDepartureDeviation = v4.HasRealTimeDepartureDeviation,
                RealTimeDepartureDateTime = v4.RealTimeDepartureDateTime,
                ArrivalDateTime = v4.ArrivalDateTime,
                ArrivalIsTimingPoint = v4.ArrivalIsTimingPoint,
                HasRealTimeArrivalDeviation = v4.HasRealTimeArrivalDeviation,
                RealTimeArrivalDateTime = v4.RealTimeArrivalDateTime,
                WalkingDistance = v4.WalkingDistance,
                IsCallTrip = v4.IsCallTrip,
                Notes = v4.Notes?.Select(n => (Note) n).ToList() ?? new List<Note>(),
                PointsOnRoute = v4.PointsOnRoute?.Select(p => (RouteLinkPoint) p).ToList() ?? new List<RouteLinkPoint>(),
                Path = v4.Path?.Select(c => (Coordinate) c).ToList() ?? new List<Coordinate>(),
                Deviations = v4.Deviations?.Select(d => (Deviation) d).ToList() ?? new List<Deviation>(),
                IsCancelled = v4.IsCancelled
            };
        }
    }
}
