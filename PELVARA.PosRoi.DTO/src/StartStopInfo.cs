/*
 * Holds a stop id and its earliest departure time as a two-element MessagePack array, the same
 * layout as PreviousStopInfo.
 */
using System;
using MessagePack;
using PELVARA.PosRoi.DTO;

namespace PELVARA.PosRoi.DTO
{
    [global::MessagePack.MessagePackObjectAttribute(false)]
    public class StartStopInfo
    {
        [global::MessagePack.KeyAttribute(0)]
        public int Id { get; set; }

        [global::MessagePack.KeyAttribute(1)]
        public global::System.DateTime EarliestDepartureTime { get; set; }
    }
}
