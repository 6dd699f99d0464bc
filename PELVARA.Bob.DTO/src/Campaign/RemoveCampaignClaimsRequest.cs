using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	/// <summary>
	/// Whole claim objects are sent; the identifiers are what select rows.
	/// </summary>
	[DataContract]
	public class RemoveCampaignClaimsRequest
	{
		///
		/// Summary:
		/// A list of CampaignClaims to be removed.
		///
		[DataMember(Name = "campaignClaims")]
		[JsonPropertyName("campaignClaims")]
		public IList<CampaignClaim> CampaignClaims { get; set; }
	}
}
