/*
 * Stop point kinds counted up from BusStop 0 to CensoredPoint 5.
 */
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    public enum StopPointType
    {
        BusStop = 0,
        Address,
        POI,
        MapCoordinates,
        MyPosition,
        CensoredPoint
    }
}
