/*
 * Holds a stop id and its earliest departure time; Keys 0 and 1 give a two-element MessagePack
 * array laid out like StartStopInfo's.
 */
using System;
using MessagePack;
using PELVARA.PosRoi.DTO;

namespace PELVARA.PosRoi.DTO
{
    [global::MessagePack.MessagePackObjectAttribute(false)]
    public class PreviousStopInfo
    {
        [global::MessagePack.KeyAttribute(0)]
        public int Id { get; set; }

        [global::MessagePack.KeyAttribute(1)]
        public global::System.DateTime EarliestDepartureTime { get; set; }
    }
}
