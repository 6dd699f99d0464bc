/*
 * Copies the API's traffic line DTO into the app's TrafficLine by an explicit cast, converting the
 * traffic type, each stop point and each path coordinate through their own casts; a null DTO gives
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A line variant with the stops it calls at and the path it runs along, for drawing on the map.
    /// </summary>
    public class TrafficLine
    {
        public int LineNo { get; set; }
        public string Name { get; set; }
        public string Towards { get; set; }
        public string RouteLinkKey { get; set; }
        public TrafficType TrafficType { get; set; }
        public IList<StopPoint> StopPoints { get; set; } = new List<StopPoint>();
        /// <summary>
        /// Both lists start empty and a null DTO list becomes an empty one, so a cast traffic line
        /// has no null StopPoints or Path.
        /// </summary>
        public IList<Coordinate> Path { get; set; } = new List<Coordinate>();

        public static explicit operator TrafficLine(TrafficLineV4 json)
        {
            if (json == null) return null;
            return new TrafficLine
            {
                LineNo = json.LineNo,
                Name = json.Name,
                Towards = json.Towards,
                RouteLinkKey = json.RouteLinkKey,
                TrafficType = (TrafficType)json.TrafficType,
                StopPoints = json.StopPoints?.Select(s => (StopPoint)s).ToList() ?? new List<StopPoint>(),
                Path = json.Path?.Select(c => (Coordinate)c).ToList() ?? new List<Coordinate>(),
            };
        }
    }
}
