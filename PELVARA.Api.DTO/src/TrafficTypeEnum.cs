using System;

namespace PELVARA.Api.DTO
{
    /// <summary>
    /// Class has been moved to a separate class named <see cref="Journey.TrafficType"/>. 
    /// This enum is now deprecated and should not be used in new code.
    /// Some info has also been added compared to this enum.
    /// </summary>
    /// <remarks>
    /// TrafficType is used to classify the types of passenger transport traffic.
    /// </remarks>
    [Obsolete("This enum has been deprecated. Use class TrafficType instead")]
    public enum TrafficTypeEnum
    {
        /// <summary>
        /// Numbers are explicit because they travel in the deprecated "traffictype" field; do not
        /// renumber.
        /// </summary>
        Walk = 0,
        CityBus = 1,
        LocalBus = 2,
        ExpressBus = 3,
        SLBus = 4,
        Ferry = 5,
        RegionBus = 6,
        SoftLine = 7,
        SLTrain = 8,
        UppTrain = 9,
        ReplacementBus = 10,
        SchoolBus = 11
    }
}
