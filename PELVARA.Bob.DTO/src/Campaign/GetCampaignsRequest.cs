/*
 * Campaign query whose campaign identifier is nullable, so a request may be sent without one.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	[DataContract]
	public class GetCampaignsRequest
	{
		///
		/// Summary:
		/// Unique identifier for campaign.
		///
		[DataMember(Name = "campaignId")]
		[JsonPropertyName("campaignId")]
		public int? CampaignId { get; set; }
	}
}
