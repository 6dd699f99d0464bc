/*
 * Departure is 0 and Arrival 1, both set explicitly.
 */
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    public enum Direction
    {
        Departure = 0,
        Arrival = 1
    }
}
