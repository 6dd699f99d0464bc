using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	/// <summary>
	/// Null dates leave that side of the range open.
	/// </summary>
	[DataContract]
	public class GetCampaignClaimsRequest
	{
		///
		/// Summary:
		/// Unique identifier for campaign
		///
		[DataMember(Name = "campaignId")]
		[JsonPropertyName("campaignId")]
		public int CampaignId { get; set; }

		///
		/// Summary:
		/// Campaign claim start date
		///
		[DataMember(Name = "startDate")]
		[JsonPropertyName("startDate")]
		public DateTime? StartDate { get; set; }

		///
		/// Summary:
		/// Campaign claim end date
		///
		[DataMember(Name = "endDate")]
		[JsonPropertyName("endDate")]
		public DateTime? EndDate { get; set; }
	}
}
