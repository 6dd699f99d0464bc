using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Campaign
{
	/// <summary>
	/// Free text status.
	/// </summary>
	[DataContract]
	public class SaveCampaignClaimsResponse
	{
		///
		/// Summary:
		/// Within an IDX_CAMPAIGNCLAIM_EVENT envelope, signals save occurred on all rows.
		/// Within response to SaveCampaignClaims, target campaignclaims saved.
		///
		[DataMember(Name = "status")]
		[JsonPropertyName("status")]
		public string Status { get; set; }
	}
}
