using System;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.PosRoi.DTO;

namespace PELVARA.App.Portable.Utilities
{
    /// <summary>
    /// A vehicle drawn on the map: its last two positions, when the last one came, and its line.
    /// </summary>
    public interface IBusOnMap
    {
        DateTime Timestamp { get; set; }
        JourneyDatagram Previous { get; set; }
        JourneyDatagram Current { get; set; }
        Line LineInfo { get; set; }

        /// <summary>
        /// Takes the vehicle off the map.
        /// </summary>
        void Remove();
    }
}
