using System;
using System.Collections.Generic;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// The parameters of one journey search: from and to points, the time and whether it is a
    /// departure or arrival time, how many journeys after and before it, and the traffic types.
    /// </summary>
    public class JourneySearch
    {
        public string FromId { get; set; }
        public JourneyPointType FromPointType { get; set; }
        public string ToId { get; set; }
        public JourneyPointType ToPointType { get; set; }
        public DateTime JourneyDateTime { get; set; }
        public Direction Direction { get; set; }
        public int AfterLimit { get; set; }
        public int BeforeLimit { get; set; }
        public IList<int> TrafficTypeIds { get; set; } = new List<int>();
    }
}
