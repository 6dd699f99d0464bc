using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	/// <summary>
	/// Status is free text, not an enum.
	/// </summary>
	[DataContract]
	public class RemoveCampaignClaimsResponse
	{
		///
		/// Summary:
		/// Within an IDX_CAMPAIGNCLAIM_EVENT envelope, signals remove occurred on all rows.
		/// Within response to RemoveCampaign, target campaign removed but number of CampaignClaims
		/// affected unknown.
		///
		[DataMember(Name = "status")]
		[JsonPropertyName("status")]
		public string Status { get; set; }
	}
}
