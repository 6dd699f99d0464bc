/*
 * Describes the next stop of a journey: its id, a departure state, optional latest arrival and
 * earliest departure times, and an optional delay in seconds. The nullable properties are the ones
 * that can travel as nil in its five-element MessagePack array.
 */
using System;
using MessagePack;
using PELVARA.PosRoi.DTO;

namespace PELVARA.PosRoi.DTO
{
    [global::MessagePack.MessagePackObjectAttribute(false)]
    public class NextStopInfo
    {
        [global::MessagePack.KeyAttribute(0)]
        public int Id { get; set; }

        [global::MessagePack.KeyAttribute(1)]
        public NextStopDepartureState State { get; set; }

        [global::MessagePack.KeyAttribute(2)]
        public global::System.Nullable<global::System.DateTime> LatestArrivalTime { get; set; }

        [global::MessagePack.KeyAttribute(3)]
        public global::System.Nullable<global::System.DateTime> EarliestDepartureTime { get; set; }

        [global::MessagePack.KeyAttribute(4)]
        public global::System.Nullable<int> DelayInSeconds { get; set; }
    }
}
