using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	/// <summary>
	/// Same CampaignClaim shape as read responses.
	/// </summary>
	[DataContract]
	public class SaveCampaignClaimsRequest
	{
		///
		/// Summary:
		/// A list of CampaignClaims to be saved. Exposed communication format.
		///
		[DataMember(Name = "campaignClaims")]
		[JsonPropertyName("campaignClaims")]
		public IList<CampaignClaim> CampaignClaims { get; set; }
	}
}
