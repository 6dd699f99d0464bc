/*
 * Describes one group that endpoint stats are aggregated into, given by a base URI pattern, a
 * title and an integer threshold serialized as "threshold".
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
	/// <summary>
	/// Threshold for statistics aggregation
	/// </summary>
	[DataContract]
	public class BellaTransStatGroup
	{
		#region Public properties

		[DataMember(Name = "baseUriPattern")]
		public string BaseUriPattern { get; set; }

		[DataMember(Name = "threshold")]
		public int ThresholdMs { get; set; }

		[DataMember(Name = "title")]
		public string Title { get; set; }
		#endregion
	}
}
