/*
 * Carries a position report together with the journey state, the destination, start, previous and
 * next stop records, deviation text, line designation, quays and a secondary destination. Its Key
 * numbers set the array positions that JourneyDatagramExtendedFormatter uses. Positions 0 to 5
 * match JourneyDatagram, but position 6 holds PositionQuality and the checksum moves to 16, so the
 * two layouts differ from position 6 on. The SignalR subscribe responses use it as their journey
 * payload.
 */
using System;
using MessagePack;
using PELVARA.PosRoi.DTO;

namespace PELVARA.PosRoi.DTO
{
    [global::MessagePack.MessagePackObjectAttribute(false)]
    public class JourneyDatagramExtended
    {
        [global::MessagePack.KeyAttribute(0)]
        public global::System.DateTime Timestamp { get; set; }

        [global::MessagePack.KeyAttribute(1)]
        public long Journey { get; set; }

        [global::MessagePack.KeyAttribute(2)]
        public global::System.Nullable<int> Speed { get; set; }

        [global::MessagePack.KeyAttribute(3)]
        public global::System.Nullable<int> Heading { get; set; }

        [global::MessagePack.KeyAttribute(4)]
        public double Easting { get; set; }

        [global::MessagePack.KeyAttribute(5)]
        public double Northing { get; set; }

        [global::MessagePack.KeyAttribute(6)]
        public PositionQuality PositionQuality { get; set; }

        [global::MessagePack.KeyAttribute(7)]
        public JourneyState State { get; set; }

        [global::MessagePack.KeyAttribute(8)]
        public global::System.String DestinationName { get; set; }

        /// <summary>
        /// Start, Previous and Next are reference types and may be null; a null one is written as a
        /// single nil element.
        /// </summary>
        [global::MessagePack.KeyAttribute(9)]
        public StartStopInfo Start { get; set; }

        [global::MessagePack.KeyAttribute(10)]
        public PreviousStopInfo Previous { get; set; }

        [global::MessagePack.KeyAttribute(11)]
        public NextStopInfo Next { get; set; }

        [global::MessagePack.KeyAttribute(12)]
        public global::System.String DeviationMessage { get; set; }

        [global::MessagePack.KeyAttribute(13)]
        public int LineDesignation { get; set; }

        [global::MessagePack.KeyAttribute(14)]
        public global::System.String PreviousStopQuay { get; set; }

        [global::MessagePack.KeyAttribute(15)]
        public global::System.String NextStopQuay { get; set; }

        [global::MessagePack.KeyAttribute(16)]
        public int Checksum { get; set; }

        /// <summary>
        /// Keys 17 and 18 are the last array positions, so a 17-element array leaves both secondary
        /// destination strings null.
        /// </summary>
        [global::MessagePack.KeyAttribute(17)]
        public global::System.String SecondaryDestinationType { get; set; }

        [global::MessagePack.KeyAttribute(18)]
        public global::System.String SecondaryDestinationName { get; set; }
    }
}
