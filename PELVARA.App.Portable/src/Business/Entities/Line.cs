/*
 * Copies the API's line DTO into the app's Line by an explicit cast, field by field; a null DTO
 * gives null.
 */
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// The line (and the journey on it) that a route link or departure runs on.
    /// </summary>
    public class Line
    {
        public string Name { get; set; }
        public int LineNo { get; set; }
        public int JourneyNo { get; set; }
        /// <summary>
        /// Nullable, and copied unchanged from the DTO.
        /// </summary>
        public int? JourneyDirection { get; set; }
        public bool IsCancelled { get; set; }
        public int TrainNo { get; set; }
        public string Towards { get; set; }
        public TrafficType TrafficType { get; set; }
        public string RouteLinkKey { get; set; }

        public static explicit operator Line(LineV4 json)
        {
            if (json == null) return null;
            // The traffic type goes through TrafficType's own cast, which returns null for a null
            // traffic type, so Line.TrafficType may be null.
            return new Line
            {
                Name = json.Name,
                LineNo = json.LineNo,
                JourneyNo = json.JourneyNo,
                JourneyDirection = json.JourneyDirection,
                IsCancelled = json.IsCancelled,
                TrainNo = json.TrainNo,
                Towards = json.Towards,
                TrafficType = (TrafficType)json.TrafficType,
                RouteLinkKey = json.RouteLinkKey,
            };
        }
    }
}
