using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
    /// <summary>
    /// One endpoint stats record of a BellaTransStatsResponse.
    /// </summary>
    [DataContract]
    public class BellaTransStatEntry
    {
    }

    /// <summary>
    /// One database stats record of a BellaTransStatsResponse.
    /// </summary>
    [DataContract]
    public class BellaDbStatEntry
    {
    }
}
