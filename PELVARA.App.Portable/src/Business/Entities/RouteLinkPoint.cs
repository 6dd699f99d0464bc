/*
 * Copies the API's route link point DTO into the app's RouteLinkPoint by an explicit cast; a null
 * DTO gives null, and the coordinate goes through the Coordinate cast.
 */
using System;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A stop passed on a route link, with its (real-time) arrival.
    /// </summary>
    public class RouteLinkPoint
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Area { get; set; }
        public DateTime ArrivalDateTime { get; set; }
        public bool ArrivalIsTimingPoint { get; set; }
        public bool HasRealTimeArrivalDeviation { get; set; }
        /// <summary>
        /// Copied as given, so it can be null while ArrivalDateTime always holds a value;
        /// HasRealTimeArrivalDeviation is a separate flag, not derived from this.
        /// </summary>
        public DateTime? RealTimeArrivalDateTime { get; set; }
        public Coordinate Coordinate { get; set; }

        public static explicit operator RouteLinkPoint(RouteLinkPointV3 json)
        {
            if (json == null) return null;
            return new RouteLinkPoint
            {
                Id = json.Id,
                Name = json.Name,
                Area = json.Area,
                ArrivalDateTime = json.ArrivalDateTime,
                ArrivalIsTimingPoint = json.ArrivalIsTimingPoint,
                HasRealTimeArrivalDeviation = json.HasRealTimeArrivalDeviation,
                RealTimeArrivalDateTime = json.RealTimeArrivalDateTime,
                Coordinate = (Coordinate)json.Coordinate,
            };
        }
    }
}
