using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	/// <summary>
	/// Free text status.
	/// </summary>
	[DataContract]
	public class RemoveCampaignResponse
	{
		///
		/// Summary:
		///  Within an IDX_CAMPAIGNCLAIM_EVENT envelope, signals remove occurred on all rows.
		/// Within response to RemoveCampaign, target campaign removed but number of CampaignClaims
		/// affected unknown.
		///
		[DataMember(Name = "status")]
		[JsonPropertyName("status")]
		public string Status { get; set; }
	}
}
