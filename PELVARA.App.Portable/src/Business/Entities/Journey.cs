/*
 * Holds one journey option built from the API's JourneyV5 object through the explicit conversion
 * operator. The operator copies scalar fields directly and converts stop points, route links,
 * product categories and information messages through their own explicit casts. Any of those
 * collections that is missing becomes an empty list, while Zones is assigned as-is and can stay
 * null. The derived properties read RouteLinks on every access, so they reflect later changes to
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.Api.DTO.Journey;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Business.Entities
{
	public class Journey
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public Journey()
		{
            RouteLinks = new List<RouteLink>();
		}

		public string JourneyKey { get; set; }
		public StopPoint From { get; set; }
		public StopPoint To { get; set; }
        /// <summary>
        /// Recomputed on each read, keeping first-seen order among the distinct ids. It reads
        /// Line.TrafficType on every link.
        /// </summary>
        public List<int> TrafficTypeIds => RouteLinks.Select(x => x.Line.TrafficType.Id).Distinct().ToList();
        public DateTime DepartureDateTime { get; set; }
        public bool DepartureIsTimingPoint { get; set; }
        public bool HasRealTimeDepartureDeviation { get; set; }
        public DateTime? RealTimeDepartureDateTime { get; set; }
        public DateTime ArrivalDateTime { get; set; }
        public bool ArrivalIsTimingPoint { get; set; }
        public bool HasRealTimeArrivalDeviation { get; set; }
        public DateTime? RealTimeArrivalDateTime { get; set; }
		public int TravelTime { get; set; }
		public IList<RouteLink> RouteLinks { get; set; }
		public int NoOfChanges { get; set; }
        /// <summary>
        /// True as soon as one leg is cancelled; an empty RouteLinks gives false.
        /// </summary>
        public bool IsCancelled => RouteLinks.Any(r => r.IsCancelled);
        public IList<ZonePresentationV2> Zones { get; set; }
        public IList<BuyableProductCategory> ProductCategories { get; set; }
        public IList<JourneyDescriptionInfoMessage> JourneyInformationMessages { get; set; }

        /// <summary>
        /// A null source yields a null Journey rather than an empty one.
        /// </summary>
        public static explicit operator Journey(PELVARA.Api.DTO.Journey.JourneyV5 json)
        {
            if (json == null)
                return null;

            // Information messages are sorted by ascending Priority after conversion. OrderBy is
            // stable, so messages with equal priority keep the API's order.
            var model = new Journey
            {
                JourneyKey = json.JourneyKey,
                From = (StopPoint)json.From,
                To = (StopPoint)json.To,
                DepartureDateTime = json.DepartureDateTime,
                DepartureIsTimingPoint = json.DepartureIsTimingPoint,
                HasRealTimeDepartureDeviation = json.HasRealTimeDepartureDeviation,
                RealTimeDepartureDateTime = json.RealTimeDepartureDateTime,
                ArrivalDateTime = json.ArrivalDateTime,
                ArrivalIsTimingPoint = json.ArrivalIsTimingPoint,
                HasRealTimeArrivalDeviation = json.HasRealTimeArrivalDeviation,
                RealTimeArrivalDateTime = json.RealTimeArrivalDateTime,
                TravelTime = json.TravelTime,
                RouteLinks = json.RouteLinks?.Select(r => (RouteLink)r).ToList() ?? new List<RouteLink>(),
                ProductCategories = json.BuyableProductCategories?.Select(x => (BuyableProductCategory) x).ToList() ?? new List<BuyableProductCategory>(),
                Zones = json.Zones,
                NoOfChanges = json.NoOfChanges,
                JourneyInformationMessages = json.JourneyInformationMessages?.Select(r => (JourneyDescriptionInfoMessage)r).OrderBy(r => r.Priority).ToList() ?? new List<JourneyDescriptionInfoMessage>() 

            };

            return model;
        }
        /// <summary>
        /// Uses the real-time departure only when a deviation is flagged and a real-time value
        /// exists, and otherwise the timetable time. Example: a flagged deviation with
        /// RealTimeDepartureDateTime null falls back to DepartureDateTime.
        /// </summary>
        public DateTime RealTimeDepartureIfExistsOrElseDefaultDeparture => !HasRealTimeDepartureDeviation ? DepartureDateTime : (RealTimeDepartureDateTime ?? DepartureDateTime);
    }
}
