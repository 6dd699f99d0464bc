/*
 * Response holding the campaign claims returned for a claims query, serialized under
 * campaignClaims by both serializers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	[DataContract]
	public class GetCampaignClaimsResponse
	{
		///
		/// Summary:
		/// A list of campaign claims.
		///
		[DataMember(Name = "campaignClaims")]
		[JsonPropertyName("campaignClaims")]
		public IList<CampaignClaim> CampaignClaims { get; set; }
	}
}
