/*
 * Carries one compact position report for a journey: the time, the journey number, optional speed
 * and heading, easting and northing coordinates, a checksum and a position quality value. The
 * integer Key attributes fix each property's place in the MessagePack array that
 * JourneyDatagramFormatter writes.
 */
using System;
using MessagePack;
using PELVARA.PosRoi.DTO;

namespace PELVARA.PosRoi.DTO
{
    [global::MessagePack.MessagePackObjectAttribute(false)]
    public class JourneyDatagram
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
        public int Checksum { get; set; }

        [global::MessagePack.KeyAttribute(7)]
        public PositionQuality PositionQuality { get; set; }
    }
}
