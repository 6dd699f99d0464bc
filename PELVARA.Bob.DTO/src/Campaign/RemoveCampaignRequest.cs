/*
 * Request naming, by integer identifier, the single campaign to remove; the value is not nullable.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	[DataContract]
	public class RemoveCampaignRequest
	{
		///
		/// Summary:
		/// Campaign identifier for campaignClaim.
		///
		[DataMember(Name = "campaignId")]
		[JsonPropertyName("campaignId")]
		public int CampaignId { get; set; }
	}
}
