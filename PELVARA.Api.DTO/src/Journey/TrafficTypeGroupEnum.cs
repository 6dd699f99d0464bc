using System;

namespace PELVARA.Api.DTO.Journey
{
    /// <summary>
    /// Traffic Type Groups are used to bind Travel Policys to a logical group of Traffic Types.
    /// Currently there seem to be a 1-N relation between groups and traffictypes.
    /// </summary>
    public enum TrafficTypeGroupEnum
    {
        /// <summary>
        /// Starts at 1, so a default 0 matches no group.
        /// </summary>
        RegionBus = 1,
        CityBus,
        Train
    }
}
