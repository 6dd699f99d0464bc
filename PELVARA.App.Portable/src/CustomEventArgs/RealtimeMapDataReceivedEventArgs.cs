/*
 * Carries one realtime map update: the received journey datagram, the line info, the planned
 * departure time, whether a realtime departure deviation exists, and the realtime departure time
 * when known.
 */
using System;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.PosRoi.DTO;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class RealtimeMapDataReceivedEventArgs : EventArgs
    {
        public JourneyDatagram Datagram { get; private set; }

        public Line LineInfo { get; private set; }

        public DateTime DepartureDateTime { get; private set; }
        
        public bool HasRealTimeDepartureDeviation { get; private set; }

        public DateTime? RealTimeDepartureDateTime  { get; private set; }

        public RealtimeMapDataReceivedEventArgs(JourneyDatagram datagram, Line line, DateTime departure, bool hasRealTime, DateTime? realTime)
        {
            Datagram = datagram;
            LineInfo = line;
            DepartureDateTime = departure;
            // The nullable realtime time and the deviation flag are stored as given; the
            // constructor does not check that they agree.
            RealTimeDepartureDateTime = realTime;
            HasRealTimeDepartureDeviation = hasRealTime;
        }
    }
}
