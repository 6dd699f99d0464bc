using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
    /// <summary>
    /// Carries endpoint groups, endpoint stats and db stats together.
    /// </summary>
    [DataContract]
    public class BellaTransStatsResponse
    {
        #region Public properties

		/// <summary>
		/// List of defined endpoint groups that our endpoint stats are 
		/// aggregated towards
		/// </summary>
		[DataMember(Name="transGroups")]
		public IList<BellaTransStatGroup> EndpointGroups { get; set; }

        /// <summary>
        /// List of endpoint stats records
        /// </summary>
        [DataMember(Name="endpointStats")]
        public IList<BellaTransStatEntry> EndpointStats { get; set; }

        /// <summary>
        /// Database statistics, sent next to the endpoint figures.
        /// </summary>
        [DataMember(Name="dbStats")]
        public IList<BellaDbStatEntry> DbStats { get; set; }
        #endregion
    }
}
