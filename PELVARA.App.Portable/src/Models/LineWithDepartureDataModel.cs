using System;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Models
{
    /// <summary>
    /// A line departing from a stop, with the departure times shown for its vehicle on the map.
    /// </summary>
    public class LineWithDepartureDataModel
    {
        public LineV4 Line { get; }
        public DateTime DepartureDateTime { get; }
        public bool HasRealTimeDepartureDeviation { get; }
        public DateTime? RealTimeDepartureDateTime { get; }

        public LineWithDepartureDataModel(LineV4 line, DateTime departureDateTime, bool hasRealTimeDepartureDeviation, DateTime? realTimeDepartureDateTime)
        {
            Line = line;
            DepartureDateTime = departureDateTime;
            HasRealTimeDepartureDeviation = hasRealTimeDepartureDeviation;
            RealTimeDepartureDateTime = realTimeDepartureDateTime;
        }
    }
}
